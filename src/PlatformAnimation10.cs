/*
 * Crossfades a legacy animation over 0.1 s when the ball enters the trigger. A Fail-tagged object
 * uses the hit clip as its dead clip; other objects play it at 1.5 times speed. Either way the
 * clip runs on layer 2.
 */
using UnityEngine;

public class PlatformAnimation10 : MonoBehaviour {
	//被击打时需要播放的动画
	public Animation mAnima;
	public string beHitAnimaName;
	public string deadAnimaName;

	void Awake()
	{
		if (gameObject.CompareTag("Fail")) {
			deadAnimaName = beHitAnimaName;
			mAnima[deadAnimaName].layer = 2;
		}
		else {
			mAnima[beHitAnimaName].layer = 2;
			mAnima[beHitAnimaName].speed = 1.5f;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Ball")) {
			if (gameObject.CompareTag("Fail")) {
				mAnima.CrossFade(deadAnimaName, 0.1f);
			}
			else {
				mAnima.CrossFade(beHitAnimaName, 0.1f);
			}
		}
	}
}
