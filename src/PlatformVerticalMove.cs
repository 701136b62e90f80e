/*
 * Loops the object's position between heights fromPosY and toPosY, holding X and Z at 0, with a
 * TweenPosition on the shared curve.
 */
using UnityEngine;

public class PlatformVerticalMove : MonoBehaviour
{
	private TweenPosition tp;

	public float fromPosY;
	public float toPosY = 5;
	public float speed = 5;

	void Start ()
	{
		// The defaults give 2 × |0 − 5| / 5 = 2 s.
		tp = TweenPosition.Begin (gameObject, 2 * Mathf.Abs (fromPosY - toPosY) / speed, Vector3.zero);
		tp.from = Vector3.up * fromPosY;
		tp.to = Vector3.up * toPosY;
		tp.style = UITweener.Style.Loop;
		tp.animationCurve = PlatformManager.Instance.platformRotateCurve;
	}

	void OnEnable ()
	{
		if (tp != null) {
			tp.enabled = true;
		}
	}

	public void StopMove ()
	{
		if (tp != null) {
			tp.enabled = false;
		}
	}

	public void StartMove ()
	{
		if (tp != null) {
			tp.enabled = true;
		}
	}
}
