/*
 * Logs the render queue of the first two assigned materials on Awake.
 */
using UnityEngine;

public class TransQueue : MonoBehaviour {

	public Material mat01;
	public Material mat02;
	public Material mat03;

	void Awake()
	{
		Debug.Log(mat01.renderQueue);
		Debug.Log(mat02.renderQueue);
	}
}
