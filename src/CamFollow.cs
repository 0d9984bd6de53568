using UnityEngine;

public class CamFollow : MonoBehaviour {

	public GameObject theBear;

	// Use this for initialization
	void Awake () {
		// Looked up by name once; a renamed or missing object stops the follow.
		theBear = GameObject.Find("Bear");
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 camPos = theBear.transform.position;
		// Keeps the camera at a fixed depth while tracking the character in x and y.
		camPos.z = -12;
		Camera.main.transform.position = camPos;
	}
}
