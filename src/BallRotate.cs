/*
 * Spins the ball about the world left axis while the game is active and rotation is enabled. On
 * each platform hit, except in the football01 theme, it tweens the ball to a random orientation
 * and resets the spin speed to 0, so spinning ramps up again. A pass raises the target speed from
 * 5 to 20.
 */
using UnityEngine;

public class BallRotate :MSingleton<BallRotate> 
{

	public float duration = 0.2f;
	public AnimationCurve curve;
	private bool isRotate;
	private TweenRotation tr;
	private float rotateSpeed;
	private float startRotateSpeed = 5f;
	private float endRotateSpeed= 20f;
	private float crossSpeed = 1500;
	private bool isStartDrop;

	void Awake()
	{
		base.Awake();
		Messenger.AddListener("Messenger_BallHitPlatform",RePlayRotateAnim);
		Messenger.AddListener<int>("Messenger_PassPlatform",Pass);
		// Overrides the field defaults so both speeds start at 5; only Pass raises the target.
		startRotateSpeed = endRotateSpeed = 5;
	}

	void RePlayRotateAnim()
	{
		if (!isRotate)
		{
			return;
		}

		if (ThemeManager.Instance.themeType == ThemeType.football01)
		{
			return;
		}
		tr = TweenRotation.Begin(gameObject,duration,transform.localRotation);
		tr.from = transform.localEulerAngles;
		tr.to = new Vector3(Random.Range(0f, 360f),Random.Range(0f, 360f),Random.Range(0f, 360f));
		tr.animationCurve = curve;
		rotateSpeed = 0;
	}

	void Pass(int continueCount)
	{
		endRotateSpeed = 20;
	}

	public void SetBallRotate(bool isRot)
	{
		isRotate = isRot;

		if (!isRotate)
		{
			// Disabling rotation also snaps the ball upright and stops any running tween.
			transform.localRotation = Quaternion.identity;
			if (tr != null)
			{
				tr.enabled = false;
			}
		}
	}

	void Update()
	{
		if (!GameController.IsGameActive || !isRotate)
		{
			rotateSpeed = 0;
			return;
		}
		
		// Steps from the current speed toward the target by 1500 × deltaTime: at 60 fps that is 25,
		// so the speed lands on the target in one frame.
		rotateSpeed = Mathf.MoveTowards(rotateSpeed,endRotateSpeed,crossSpeed*Time.deltaTime);
		
		transform.RotateAround(Vector3.left,rotateSpeed*Time.deltaTime);
	}
}
