/*
 * Swings a platform back and forth between two yaw angles with a looping TweenRotation on the
 * curve shared through PlatformManager. The stop and start methods only toggle that tween.
 */
using UnityEngine;

public class PlatformRotate : MonoBehaviour
{
	public float speedR = 22.5f;

	public float fromAngle;
	public float toAngle;

	private bool isCW;
	// 设置方向：顺时针还是逆时针
	private TweenRotation tr;

	public bool isQuaternionLerp = true;

	void Start ()
	{
		// Angles are brought into 0 to 360 first, since % keeps the sign: -90 becomes 270.
		fromAngle = fromAngle % 360;
		toAngle = toAngle % 360;
		fromAngle += fromAngle < 0 ? 360 : 0;
		toAngle += toAngle < 0 ? 360 : 0;
		transform.localEulerAngles = transform.up * fromAngle;
		isCW = Random.Range (0, 2) == 0;

		// The duration uses the shorter arc: 10 to 350 counts as 20 degrees, lasting 20 / 22.5 ≈
		// 0.89 s at the default speed.
		float range = Mathf.Abs (fromAngle - toAngle);
		if (range > 180) {
			range = 360 - range;
		}
		tr = TweenRotation.Begin (gameObject, range / speedR, Quaternion.Euler (transform.up * fromAngle));
		tr.style = UITweener.Style.Loop;
		tr.animationCurve = PlatformManager.Instance.platformRotateCurve;

		tr.from = Vector3.up * fromAngle;
		tr.to = Vector3.up * toAngle;
		tr.quaternionLerp = isQuaternionLerp;
	}

	void OnEnable ()
	{
		if (tr != null) {
			tr.enabled = true;
		}
	}

	public void StopRotate ()
	{
		if (tr != null) {
			tr.enabled = false;
		}
	}

	public void StartRotate ()
	{
		if (tr != null) {
			tr.enabled = true;
		}
	}
}
