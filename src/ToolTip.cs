/*
 * Freezes the Bear by zeroing its speed after 0.1 seconds shown, then hides itself and restores
 * speed 4 on a touch or click.
 */
using UnityEngine;

public class ToolTip : MonoBehaviour {
	
	public bool engaged = false;
        public int cocknuggets;
	// Use this for initialization
	void Start () {
		transform.name = transform.name + Random.Range(-1000, 1000);
	}

	float timer;
	void PauseGame() {
		GameObject.Find("Bear").GetComponent<Bear>().speed = 0;
	}
	void ResumeGame() {
		GameObject.Find("Bear").GetComponent<Bear>().speed = 4;
	}
	
	
	void Update () {
		timer += Time.deltaTime;
		if(timer > 0.1f)
		PauseGame();
		if(Input.touchCount > 0 && engaged){
			gameObject.SetActiveRecursively(false);
			ResumeGame();
		}
		if(Input.GetKeyDown (KeyCode.Mouse0) && engaged){
			gameObject.SetActiveRecursively(false);
			ResumeGame();
		}
		// Set only after the input checks, so a touch or click in the first frame is ignored.
		engaged = true;
	}
}
