/*
 * Toggles the ball's yellow and rabbit light points. isShow records whether the yellow point is
 * enabled, so StartRotate hides it and StopRotate restores it only in that case.
 */
using UnityEngine;

public class BallLightPoint :MSingleton<BallLightPoint>
{
	public GameObject yellowLightPoint;
	public GameObject rabbitLightPoint;
	public GameObject currLightPoint;
	public GameObject redPoint;
	public BallLightPointChangeColor blpcc;
	private bool isShow;

	protected void Awake()
	{
		base.Awake();
	}

	public void ShowRabbit()
	{
		NGUITools.SetActive(rabbitLightPoint,true);
		// The rabbit color changer is optional; when it is set, it shows and hides together with
		// the rabbit point.
		if (blpcc != null)
		{
			blpcc.Show();
		}
	}

	public void HideRabbit()
	{
		NGUITools.SetActive(rabbitLightPoint,false);
		if (blpcc != null)
		{
			blpcc.Hide();
		}
	}

	public void Show()
	{
		isShow = true;
		NGUITools.SetActive(yellowLightPoint,true);
		NGUITools.SetActive(redPoint,false);
	}

	public void Hide()
	{
		isShow = false;
		NGUITools.SetActive(yellowLightPoint,false);
		NGUITools.SetActive(redPoint,false);
	}

	public void StartRotate()
	{
		if (isShow)
		{
			NGUITools.SetActive(yellowLightPoint,false);
		}
	}

	public void StopRotate()
	{
		if (isShow)
		{
			NGUITools.SetActive(yellowLightPoint,true);
		}
	}
}
