/*
 * Holds an original and a target color; Awake does nothing with them.
 */
using UnityEngine;

public class SpeedChangeColor : MonoBehaviour
{
	public Color oriColor;
	public Color BeColor;

	void Awake()
	{
	
	}
}
