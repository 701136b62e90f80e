using UnityEngine;

public class RotateTeeeeeest : MonoBehaviour {

	public float rotateSpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		transform.localEulerAngles -= Vector3.up * rotateSpeed * Time.deltaTime;

		transform.position += Vector3.up * rotateSpeed * Time.deltaTime * 0.025f;
	}
}
