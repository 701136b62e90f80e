/*
 * Toggles the attached light on and off in a coroutine started in Start, waiting at least time
 * seconds of summed frame time between toggles.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour {
	private float timer;
	public  float time = 0.05f;

	void Start () {
		timer = time;
		StartCoroutine("Flicker");
	}
	
	System.Collections.IEnumerator Flicker () {
		while (true) {
			light.enabled = !light.enabled;

			do
			{
				timer -= Time.deltaTime;
				yield return null;
			}while(timer > 0);
		
			timer = time;
		}
	}
}
