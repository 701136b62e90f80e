/*
 * Wraps an Animator that is fetched when first needed and starts in idle. Play restarts idle and
 * then switches to animationName; releasing the A key plays the same state.
 */
using UnityEngine;

public class PlatformPartAnimator : MonoBehaviour {
	Animator anima;
	public string animationName = string.Empty;

	void Awake()
	{
		if (anima == null) {
			anima = GetComponent<Animator>();
		}
		anima.Play("idle");
	}

	public void Play()
	{
		if (anima == null) {
			anima = GetComponent<Animator>();
		}
		anima.Play("idle");
		anima.Play(animationName);
	}

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.A)){
			if (anima == null) {
				anima = GetComponent<Animator>();
			}
			anima.Play(animationName);
		}
	}

}
