using UnityEngine;

/// <summary>
/// Tints the scene's cylinder for the level look.
/// </summary>
public class SceneColorController : MonoBehaviour {

	public Material cylinderMat;

	public void SetNewCylinderColor (Color color)
	{
		cylinderMat.SetColor ("_Color", color);
	}
}
