/*
 * Follows the ball only downward: each frame y becomes min(ball y, camera y − Yoffset) + Yoffset,
 * so the camera never rises and sits Yoffset above a falling ball.
 */
using UnityEngine;


public class MainCameraController : MonoBehaviour 
{
	public Transform ballTrans;

	private Transform mTrans;

	public float Yoffset;
	public float posZ;

	void Awake()
	{
		mTrans = transform;
	}

	void LateUpdate()
	{
		if (!GameController.IsGameActive)
		{

		}

		mTrans.position = new Vector3(0,Mathf.Min(ballTrans.position.y,(mTrans.position.y - Yoffset)) + Yoffset,posZ);
	}


	void ResetPosition()
	{
		mTrans.position = new Vector3(0,49.33154f,-50);
	}
}
