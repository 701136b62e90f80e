/*
 * Debug panel that parses the text of three UI inputs into PlatformControl's rotateSpeed,
 * maxRotateSpeed and minSwipeDistX; text that is not a number makes float.Parse throw.
 */
using UnityEngine;

public class InputInput : MonoBehaviour 
{

	public UIInput uiInput;

	public PlatformControl con;

	public UIInput uiInput1;
	public UIInput uiInput2;

	public void OnSublimit () 
	{
        con.rotateSpeed = float.Parse(uiInput.label.text);
        Debug.Log(con.rotateSpeed);
	}
    public void OnSublimit11()
    {
        con.maxRotateSpeed = float.Parse(uiInput1.label.text);
        Debug.Log(con.maxRotateSpeed);
    }
    public void OnSublimit22()
    {
        con.minSwipeDistX = float.Parse(uiInput2.label.text);
        Debug.Log(con.minSwipeDistX);
    }

}
