using UnityEngine;

/// <summary>
/// Attaching this script will make the widget continually fade in and out.
/// </summary>

[RequireComponent(typeof(TweenAlpha))]
[RequireComponent(typeof(TweenPosition))]
public class LightTween : MonoBehaviour
{
	TweenAlpha alphaTweener;
	TweenPosition positionTweener;
	
	void Awake ()
	{
		alphaTweener = GetComponent<TweenAlpha>();
		positionTweener = GetComponent<TweenPosition>();
	}
	
	/// <summary>
	/// Called when a tween finishes; restarts both after 0.2 s so the glow loops with a pause.
	/// </summary>
	public void OnFinish()
	{
		Invoke("RestartTweens", 0.2f);
	}
	
	void RestartTweens()
	{
		alphaTweener.ResetToBeginning();
		alphaTweener.PlayForward();
		
		positionTweener.ResetToBeginning();
		positionTweener.PlayForward();
	}

}
