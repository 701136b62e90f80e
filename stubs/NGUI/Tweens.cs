// Stands in for NGUI's tweens: each frame an enabled tween moves its factor by unscaled time over
// duration (after delay), shapes it by method and animationCurve, and sets its value between from
// and to. A Once run ends at its end, disables itself, then calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve;	// none: straight
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;
	float dir = 1f;
	bool started;
	float wait;

	// Gets or adds the tween on go and starts it forward from its beginning.
	public static T Begin<T> (GameObject go, float duration, float delay = 0f) where T : UITweener {
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.started = false;
		tw.factor = 0f;
		tw.dir = 1f;
		tw.duration = duration;
		tw.delay = delay;
		tw.style = Style.Once;
		tw.animationCurve = null;
		tw.enabled = true;
		return tw;
	}

	// For the static Begin of each tween: a zero duration lands on the end at once.
	protected void EndIfInstant () {
		if (duration > 0f) return;
		Sample(1f);
		enabled = false;
	}

	void Update () {
		float dt = Time.unscaledDeltaTime;
		if (!started) { started = true; wait = delay; }
		if (wait > 0f) { wait -= dt; return; }

		factor += dir * (duration > 0f ? dt / duration : 1f);
		if (style == Style.Loop) {
			if (factor > 1f || factor < 0f) factor -= Mathf.Floor(factor);
		} else if (style == Style.PingPong && (factor > 1f || factor < 0f)) {
			factor = factor > 1f ? 2f - factor : -factor;
			dir = -dir;
		}
		if (style == Style.Once && (dir > 0f ? factor >= 1f : factor <= 0f)) {
			factor = Mathf.Clamp01(factor);
			Sample(factor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		} else {
			Sample(factor);
		}
	}

	void Sample (float f) {
		float v = Mathf.Clamp01(f);
		if (method == Method.EaseIn) v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v));
		else if (method == Method.EaseOut) v = Mathf.Sin(0.5f * Mathf.PI * v);
		else if (method == Method.EaseInOut) v -= Mathf.Sin(2f * Mathf.PI * v) / (2f * Mathf.PI);
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(v) : v);
	}

	protected abstract void OnUpdate (float v);

	public void Play (bool forward = true) {
		dir = forward ? 1f : -1f;
		if (!enabled) { enabled = true; started = false; }
	}
	public void PlayForward () { Play(true); }
	public void PlayReverse () { Play(false); }

	// Back to the start of the current direction, value included; the delay runs again.
	public void ResetToBeginning () {
		started = false;
		factor = dir < 0f ? 1f : 0f;
		Sample(factor);
	}

	public void AddOnFinished (EventDelegate del) { onFinished.Add(del); }
}

// Alpha of the UIWidget on the object, or else of its renderer's material colour.
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	float value {
		get {
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.alpha;
			Renderer r = GetComponent<Renderer>();
			return r != null ? r.material.color.a : 1f;
		}
		set {
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) { w.alpha = value; return; }
			Renderer r = GetComponent<Renderer>();
			if (r == null) return;
			Color c = r.material.color;
			c.a = value;
			r.material.color = c;
		}
	}

	protected override void OnUpdate (float v) { value = from + (to - from) * v; }

	public static TweenAlpha Begin (GameObject go, float duration, float alpha) {
		TweenAlpha tw = Begin<TweenAlpha>(go, duration);
		tw.from = tw.value;
		tw.to = alpha;
		tw.EndIfInstant();
		return tw;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate (float v) { transform.localPosition = from + (to - from) * v; }

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos) {
		TweenPosition tw = Begin<TweenPosition>(go, duration);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		tw.EndIfInstant();
		return tw;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate (float v) { transform.localScale = from + (to - from) * v; }

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale) {
		TweenScale tw = Begin<TweenScale>(go, duration);
		tw.from = go.transform.localScale;
		tw.to = scale;
		tw.EndIfInstant();
		return tw;
	}
}

// from and to are Euler angles; quaternionLerp turns along the shortest arc instead.
public class TweenRotation : UITweener
{
	public Vector3 from, to;
	public bool quaternionLerp;

	protected override void OnUpdate (float v) {
		transform.localRotation = quaternionLerp ? Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), v)
			: Quaternion.Euler(from + (to - from) * v);
	}

	public static TweenRotation Begin (GameObject go, float duration, Quaternion rot) {
		TweenRotation tw = Begin<TweenRotation>(go, duration);
		tw.from = go.transform.localEulerAngles;
		tw.to = rot.eulerAngles;
		tw.EndIfInstant();
		return tw;
	}
}
