using UnityEngine;

public class AnimaTest : MonoBehaviour
{
    public UILabel uiLabel;
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
