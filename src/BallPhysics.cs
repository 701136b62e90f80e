/*
 * Wraps the ball's Rigidbody to apply an upward bounce, stop motion, or set a given velocity, and
 * skips velocity changes while it is kinematic.
 */
using UnityEngine;

public class BallPhysics : MonoBehaviour 
{
	private Rigidbody rigidbody;
	private float lastSetVelocityTime;

	public Rigidbody Rigid
	{
		get
		{
			return rigidbody;
		}
	}


	void Awake()
	{
		rigidbody = GetComponent<Rigidbody>();
	}

	public void SetKinematic(bool isKinematic)
	{
		rigidbody.isKinematic = isKinematic;
	}
	
	public void SetVelocity()
	{
		// Calls within 0.1 s of the last accepted one are ignored, so two calls a frame apart give
		// one 60-unit upward bounce.
		if (Time.time - lastSetVelocityTime < 0.1f)
		{
			return;
		}
		lastSetVelocityTime = Time.time;
		if (!rigidbody.isKinematic)
		{
			rigidbody.velocity = Vector3.up*60;
		}
	}

	/// <summary>
	/// 打破刚才的动能
	/// </summary>
	public void ResetVelocity()
	{
		rigidbody.velocity = Vector3.zero;
	}

	public void SetVelocity(Vector3 speed)
	{
		if (!rigidbody.isKinematic)
		{
			rigidbody.velocity = speed;
		}
	}
}
