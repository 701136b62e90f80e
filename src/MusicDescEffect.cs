/*
 * Puts this object at the UI sprite's screen spot, seen through the effect camera, and places two
 * effects on opposite sides of it. While shown, the object spins about its z axis. ShowEffect and
 * HideEffect switch the spin and the sprite on and off together, and Update applies the rotation.
 */
using UnityEngine;

public class MusicDescEffect : MSingleton<MusicDescEffect> {

	bool isRotate;
	public GameObject effect1;
	public GameObject effect2;
	public UISprite musicDescSprite;
	public Transform topUI;
	public Camera uiCamera;
	public Camera effectCamera;
	public float rotateSpeed = 80;
	public float oriRadius = 2.31f;
	
	void Awake()
	{
		base.Awake();
	}

	public void ShowEffect()
	{
		// The sprite's world position goes through the UI camera to a screen point, then to a
		// world point 13.5 units in front of the effect camera.
		transform.position = PointV2ToV3(new Vector2(uiCamera.WorldToScreenPoint(musicDescSprite.transform.position).x,uiCamera.WorldToScreenPoint(musicDescSprite.transform.position).y), 13.5f);

		// The radius follows the top UI's x scale, e.g. a scale of 2 puts each effect 4.62 units
		// from the centre.
		effect1.transform.localPosition = Vector3.left*oriRadius*topUI.transform.localScale.x;
		effect2.transform.localPosition = Vector3.right*oriRadius*topUI.transform.localScale.x;

		isRotate = true;
		NGUITools.SetActive(musicDescSprite.gameObject, true);
	}
	public void HideEffect()
	{
		isRotate = false;
		NGUITools.SetActive(musicDescSprite.gameObject, false);
	}
	void Update()
	{
		if (isRotate) {
			transform.localEulerAngles += Vector3.forward*Time.deltaTime*rotateSpeed;
		}
	}

	Vector3 PointV2ToV3(Vector2 v2,float z)
	{
		Vector3 vpPos = new Vector3(v2.x/Screen.width, v2.y/Screen.height, z);
		Vector3 worldPos = effectCamera.ViewportToWorldPoint(new Vector3(vpPos.x,vpPos.y,vpPos.z));
		return worldPos;
	}
}
