/*
 * Switches the displayed ball skin on Messenger_ChangeSelectBall. It looks up the skin's prefab
 * name, then loads and instantiates that prefab under ballsParent once and caches it by name, so
 * later selections only reactivate it. The old entity is hidden and the new one initialized. The
 * skin's trail renderer is reparented to this object and goes back to its own prefab before that
 * prefab is deactivated. Game start restores the original color.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallSelect : MSingleton<BallSelect> 
{
	private string currPrefabName;
	private Transform trailTrans;
	public Transform ballsParent;
	private BallEntity currBallEntity;

	private Dictionary<string,Transform> namePrefabDic = new Dictionary<string, Transform>();

	protected void Awake()
	{
		base.Awake();
		Messenger.AddListener<int>("Messenger_ChangeSelectBall",SpawnPrefab);
		Messenger.AddListener("Messenger_GameSuccess",BeRed);
		Messenger.AddListener("Messenger_StartGame",BeOri);
	}

	public void SpawnPrefab(int id)
	{
		string prefabName = DataManager.GetBallSkinByID(id).prefab;
		// Reselecting the skin already shown does nothing, so Init is not repeated.
		if (currPrefabName == prefabName)
		{
			return;
		}
		//清除上次的预制件
		if (currPrefabName != null)
		{
			if (trailTrans != null)
			{
				trailTrans.SetParent(namePrefabDic[currPrefabName]);
				trailTrans = null;
			}
			NGUITools.SetActive(namePrefabDic[currPrefabName].gameObject,false);
		}
		Transform prefabTrans = null;
		if (namePrefabDic.ContainsKey(prefabName))
		{
			prefabTrans = namePrefabDic[prefabName];
		}
		else
		{
			GameObject goPrefab = Resources.Load("Ball/" + prefabName) as GameObject;
			GameObject goInstance = Instantiate(goPrefab) as GameObject;
			prefabTrans = goInstance.transform;
			prefabTrans.SetParent(ballsParent,false);
			prefabTrans.localPosition = Vector3.zero;
			namePrefabDic.Add(prefabName,prefabTrans);
		}

		if (currBallEntity != null)
		{
			currBallEntity.Hide();
		}

		currBallEntity = prefabTrans.GetComponent<BallEntity>();

		currBallEntity.Init();

		TrailRenderer tr = prefabTrans.GetComponentInChildren<TrailRenderer>(true);
		if (tr != null)
		{
			tr.transform.SetParent(transform,false);
			trailTrans = tr.transform;
		}

		currPrefabName = prefabName;
		NGUITools.SetActive(namePrefabDic[currPrefabName].gameObject,true);
	}

	public void BeRed()
	{
	}

	public void BeOri()
	{
		if (currBallEntity != null && currBallEntity.ballChangeColor != null)
		{
			currBallEntity.ballChangeColor.BeOri();
		}
	}
}
