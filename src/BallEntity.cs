/*
 * Holds per-skin settings. Init pushes this ball's scale, rotation, trail, speed-up particles,
 * death effect and light points into the shared singletons and subscribes its color changer, and
 * Hide unsubscribes it.
 */
using UnityEngine;

public class BallEntity : MonoBehaviour {

	public bool isPlayScaleAnima;
	public bool isPlayRotateAnima;
	public BallTrail.TrailType trailType;
	public BallDead.DeadEffectType deadEffectType;
	public bool isYellowPoint;
	public bool isRabbitPoint;
	/// <summary>
	/// None is the default, so a skin that sets no type for a stage shows no effect for that stage.
	/// </summary>
	public BallParticle.SpeedUp01Type speedUp01Type = BallParticle.SpeedUp01Type.None;
	public BallParticle.SpeedUp02Type speedUp02Type = BallParticle.SpeedUp02Type.None;
	public BallParticle.SpeedUp03Type speedUp03Type = BallParticle.SpeedUp03Type.None;
	public BallParticle.SpeedUp04Type speedUp04Type = BallParticle.SpeedUp04Type.None;


	public BallChangeColor ballChangeColor;
	public void Init()
	{
		BallScale.Instance.SetIsPlay(isPlayScaleAnima);
		BallRotate.Instance.SetBallRotate(isPlayRotateAnima);
		BallTrail.Instance.SelectTrail(trailType);
		BallParticle.Instance.SelectType(speedUp01Type,speedUp02Type,speedUp03Type,speedUp04Type);
		BallDead.Instance.ChangeDeadEffectType(deadEffectType);

		if (isYellowPoint)
		{
			BallLightPoint.Instance.Show();
		}
		else
		{
			BallLightPoint.Instance.Hide();
		}

		if (isRabbitPoint)
		{
			BallLightPoint.Instance.ShowRabbit();
		}
		else
		{
			BallLightPoint.Instance.HideRabbit();
		}

		

		if (ballChangeColor != null)
		{
			// This must be balanced by Hide, which BallSelect calls on the old entity before it
			// initializes the new one.
			ballChangeColor.AddListener();
		}
			
	}

	public void Hide ()
	{
		if (ballChangeColor != null)
		{
			ballChangeColor.RemoveListener();
		}
	}
}
