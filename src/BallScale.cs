/*
 * Plays the ball's scale clip at animaSpeed only while SetIsPlay has enabled it; disabling it
 * stops the animation and restores the scale to one.
 */
using UnityEngine;

public class BallScale : MSingleton<BallScale> 
{
	private Animation anima;
	private bool isPlay;
	public AnimationClip scaleAnimaClip;
	public float animaSpeed = 6;

	void Awake()
	{
		base.Awake();
		anima = animation;
		anima[scaleAnimaClip.name].speed = animaSpeed;
	}

	public void PlayScaleAnima()
	{
		if (!isPlay)
		{
			return;
		}
		anima.Play();
	}

	public void StopPlay()
	{
		anima.Stop();
		transform.localScale = Vector3.one;
	}

	public void SetIsPlay(bool isPla)
	{
		isPlay = isPla;
		if (!isPlay)
		{
			StopPlay();
		}
	}
}
