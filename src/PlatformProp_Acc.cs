/*
 * Spawns speed-up props from the Pool_Prop pool onto platforms when ABTest.IsBornSpeedUpProp()
 * allows, and keeps them listed so DespawnAll can return each one to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformProp_Acc : MSingleton<PlatformProp_Acc> {

	List<Transform> propsTransList=new List<Transform>();

	void Awake ()
	{
		base.Awake ();
	}

	public void Born (Transform platformTrans)
	{
		if (!ABTest.IsBornSpeedUpProp ()) {
			return;
		}
		Transform prop = PoolController.Instance.SpawnItem ("PoolManager/Prop/AccProp", "Pool_Prop");
		prop.parent = this.transform;
		// The prop sits 1.1 units above the platform's pivot and copies only the platform's local
		// yaw.
		prop.position = platformTrans.position + Vector3.up * 1.1f;
		prop.localRotation = Quaternion.Euler (Vector3.up * platformTrans.localEulerAngles.y);
		propsTransList.Add (prop);
	}

	public void DespawnAll ()
	{
		for (int i = 0; i < propsTransList.Count; i++) {
			PoolManager.Pools ["Pool_Prop"].Despawn (propsTransList [i]);
		}
		propsTransList.Clear ();
	}
}
