/*
 * Loops the object's Y scale between fromScaleY and toScaleY, holding X and Z at 1, with a
 * TweenScale on the shared PlatformManager curve.
 */
using UnityEngine;

public class PlatformScale : MonoBehaviour
{
	private TweenScale ts;

	public float fromScaleY = 1;
	public float toScaleY = 5;
	public float speed = 5;

	void Start ()
	{
		// The duration is 2 × |from − to| / speed, so the defaults give 2 × 4 / 5 = 1.6 s.
		ts = TweenScale.Begin (gameObject, 2 * Mathf.Abs (fromScaleY - toScaleY) / speed, Vector3.one);
		ts.from = Vector3.right + Vector3.forward + Vector3.up * fromScaleY;
		ts.to = Vector3.right + Vector3.forward + Vector3.up * toScaleY;
		ts.style = UITweener.Style.Loop;
		ts.animationCurve = PlatformManager.Instance.platformRotateCurve;
	}

	void OnEnable ()
	{
		if (ts != null) {
			ts.enabled = true;
		}
	}

	public void StopRotate ()
	{
		if (ts != null) {
			ts.enabled = false;
		}
	}

	public void StartRotate ()
	{
		if (ts != null) {
			ts.enabled = true;
		}
	}
}
