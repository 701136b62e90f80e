/*
 * Turns the platform about its up axis with horizontal drags and keeps it coasting after release.
 * The press and drag callbacks follow a single touch ID. Each drag step adds the finger's move
 * directly to currentAngle and records it among the last four steps. On release, the sum of those
 * steps times 6 becomes the angular speed, which Update decays toward zero. Start and revive
 * messages clear the speed, the samples and the start point; start also zeroes the angle.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformControl : MonoBehaviour {
	public Transform platformTrans;

	public float minSwipeDistX;
	public float maxRotateSpeed = 100;
	bool isActive;

	public float rotateSpeed = 50;
	float currentAngleSpeed;

	List<float> speedList = new List<float>();

	float currentAngle;

	Vector3 startPos;
	bool isRestart;


	void Awake()
	{
		Messenger.AddListener("Messenger_Revive",Revive);
		Messenger.AddListener("Messenger_StartGame",StartGame);
	}
	
	void Success()
	{
		platformTrans.localRotation = Quaternion.Euler(Vector3.zero);
		currentAngleSpeed = 0;
		speedList = new List<float>();
		startPos = Vector3.zero;
		currentAngle = 0;
	}
	void Revive()
	{
		currentAngleSpeed = 0;
		speedList = new List<float>();
		startPos = Vector3.zero;
	}
	void StartGame()
	{
		platformTrans.localRotation = Quaternion.Euler(Vector3.zero);
		currentAngleSpeed = 0;
		speedList = new List<float>();
		startPos = Vector3.zero;
		currentAngle = 0;
		isRestart = true;
	}

	void Update()
	{
		if (GameController.IsGameActive && !GameUI.IsPressGameUIBtn) {
			// Lerping with factor 5*deltaTime drops the speed by about 8% per frame at 60 fps
			// (5/60).
			currentAngleSpeed = Mathf.Lerp(currentAngleSpeed, 0, 5*Time.deltaTime);
			currentAngle += currentAngleSpeed*Time.deltaTime;
			platformTrans.localRotation = Quaternion.Euler(Vector3.up*currentAngle);
		}
	}

	bool onPressed;
	int touchID;
	
	void OnPress(bool isPressed)
	{
		// The mouse x is scaled by Screen.width/480, here and in OnDrag.
		Vector3 endPos = Vector3.right*Input.mousePosition.x*(Screen.width/480f);
		if (Input.touchCount > 0) {
			endPos = Input.GetTouch(0).position;
		}
		// Horizontal distance since the last sample, capped at maxRotateSpeed.
		float deltaPosX = Mathf.Clamp(Mathf.Abs(endPos.x - startPos.x), 0, maxRotateSpeed);
		// Only the first press records a touch; a later call from that same touch ID counts as the
		// release.
		if (isPressed && !onPressed) {
			onPressed = true;
			touchID = UICamera.currentTouchID;
			speedList.Clear();
			currentAngleSpeed = 0;
			startPos = endPos;
		}
		else if(touchID == UICamera.currentTouchID){
			onPressed = false;
			// The distance here is measured from the last drag sample, so a coast starts only if
			// the finger kept moving right up to release. Otherwise the speed stays at the zero
			// set by the press or the drag.
			if (deltaPosX > minSwipeDistX) {

				float averageSpeed_x = 0;
				for (int i = 0; i < speedList.Count; i++) {
					averageSpeed_x += speedList[i];
				}
				// The steps are summed, not divided: steps of 2, 3, 0 and 1 give a speed of 36
				// degrees per second.
				currentAngleSpeed = 6*averageSpeed_x;
				
				startPos = endPos;
			}
		}
	}
	
	void OnDrag(Vector2 delta)
	{
		if(touchID == UICamera.currentTouchID){
			Vector3 endPos = Vector3.right*Input.mousePosition.x*(Screen.width/480f);
			if (Input.touchCount > 0) {
				endPos = Input.GetTouch(0).position;
			}

			float deltaPosX = Mathf.Clamp(Mathf.Abs(endPos.x - startPos.x), 0, maxRotateSpeed);
			//距离/分辨率 = 得到一个0-1之间的数 表示旋转的快慢
			float scale = deltaPosX/Screen.width;
			//左右滑动距离的正负 也是旋转的方向
			float dir = -Mathf.Sign(endPos.x - startPos.x);
			//根据旋转速度 方向 旋转快慢因素 得到一个最知识度
			float deltaAngle = dir*scale*rotateSpeed;

			// Only the first drag after StartGame sends this broadcast.
			if(isRestart){
				Messenger.Broadcast("Messenger_TurnCylinder");
				isRestart = false;
			}

			//这里是实时旋转
			currentAngleSpeed = 0;
			// Slow steps are stored as 0 so they still push older steps out of the four-entry
			// window.
			if(scale > minSwipeDistX){		//动的快的判断为滑动 就记录 动的慢的判定为误触 不记录
				speedList.Add(deltaAngle);
			}else{
				speedList.Add(0);
			}
			if(speedList.Count > 4){
				speedList.RemoveAt(0);
			}
			currentAngle += deltaAngle;

			startPos = endPos;
		}

	}
}
