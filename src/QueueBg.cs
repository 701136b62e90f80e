using UnityEngine;

public class QueueBg : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
       GetComponent<SpriteRenderer>().material.renderQueue = 9999999;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
