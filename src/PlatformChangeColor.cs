/*
 * Sets the renderer's _ReflectColor from a fixed three-colour table, so index must be 0 to 2.
 * ResetColor restores the first colour and deactivates the object.
 */
using UnityEngine;

public class PlatformChangeColor : MonoBehaviour {

	Color[] colors = new Color[3]{
		new Color(0,0.6274510f,1,1),
		new Color(0.07843138f,0,1,1),
		new Color(0,1,0.3921569f,1)
	};

	public void ChangeColor(int index)
	{
		renderer.material.SetColor("_ReflectColor", colors[index]);
	}

	public void ResetColor()
	{
		renderer.material.SetColor("_ReflectColor", colors[0]);
		NGUITools.SetActive(gameObject, false);
	}
}
