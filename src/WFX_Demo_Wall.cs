/*
 * When clicked, casts a cursor ray at this collider and spawns demo's particle at the hit point,
 * facing forward along the surface normal.
 */
using UnityEngine;

public class WFX_Demo_Wall : MonoBehaviour {
	public WFX_Demo demo;

	void OnMouseDown()
	{
		RaycastHit hit = new RaycastHit();
		if(!collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 9999))
			return;
			
		GameObject effect = demo.spawnParticle();
		effect.transform.position = hit.point;
		effect.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
	}
}
