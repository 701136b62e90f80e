/*
 * Born returns this object to the particle pool after duration seconds.
 */
using UnityEngine;

public class WaterRippleEffect : MonoBehaviour {

	public float duration = 0.2f;

	public void Born()
	{
		Invoke("Despawn", duration);
	}
	void Despawn()
	{
		PoolManager.Pools["Pool_Particle"].Despawn(transform);
	}
}
