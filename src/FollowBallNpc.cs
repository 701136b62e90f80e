/*
 * Slides this object between two fixed local positions, taking about 0.8 seconds for each move.
 * Each public call stops any running coroutine and starts the one for its direction. That
 * coroutine raises its own flag while it runs, so a repeat call for the same direction is ignored.
 * When the loop ends, the object snaps exactly onto the target.
 */
using UnityEngine;
using System.Collections;

public class FollowBallNpc : MSingleton<FollowBallNpc> {

	bool isMoveToTop;
	bool isMoveToOri;
	Vector3 oriLocalPos = new Vector3(0, 14.27f, 45.88f);
	Vector3 awayLocalPos = new Vector3(0, 21.92f, 41.65f);

	void Awake()
	{
		base.Awake();
	}
	/// <summary>
	/// 移动到顶部
	/// </summary>
	public void MoveToTop() {
		if (isMoveToTop) return;
		isMoveToTop = false;
		isMoveToOri = false;

		StopAllCoroutines();
		StartCoroutine("MoveToTopCor");
	}
	/// <summary>
	/// 移动到起始位置
	/// </summary>
	public void MoveToOriginal() {
		if (isMoveToOri) return;
		isMoveToTop = false;
		isMoveToOri = false;

		StopAllCoroutines();
		StartCoroutine("MoveToOriCor");
	}

	IEnumerator MoveToTopCor() {
		isMoveToTop = true;
		float timer = 0;
		while (timer <= 0.8f) {
			timer += Time.deltaTime;
			// At 30 units per second the move covers the roughly 8.7-unit gap between the
			// positions (7.65 up, 4.23 back) in about 0.3 s. The rest of the 0.8 s loop just holds
			// the object on the target.
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, awayLocalPos, Time.deltaTime*30);
			yield return null;
		}
		transform.localPosition = awayLocalPos;
		isMoveToTop = false;
	}

	IEnumerator MoveToOriCor() {
		isMoveToOri = true;
		float timer = 0;
		while (timer <= 0.8f) {
			timer += Time.deltaTime;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, oriLocalPos, Time.deltaTime*30);
			yield return null;
		}
		transform.localPosition = oriLocalPos;
		isMoveToOri = false;
	}
}
