/*
 * Handles menu taps by casting a ray from the first touch or the mouse and acting on the first
 * collider within 20 units. Tagged buttons load their level, named buttons open external pages,
 * and the credits button toggles the credits object's visibility and collider. The buttonDown
 * latch allows one action per press.
 */
using UnityEngine;

public class ButtonReader : MonoBehaviour {

	private bool isEnabled;
	private bool buttonDown;
	
	public GameObject credits;
	
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
		{
			if (isEnabled && !buttonDown)
			{
				buttonDown = true;
				
				Ray inputRay;
				if (Input.GetMouseButton(0))
				{
					inputRay = Camera.main.ScreenPointToRay(Input.mousePosition);
				} 
				else
				{
					inputRay = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				}
				
				
				RaycastHit but = new RaycastHit();
				
				
				if(Physics.Raycast(inputRay, out but,20))
				{
					if (but.collider.tag == "BT_BasicButton")
					{
						Application.LoadLevel(but.collider.GetComponent<BasicButton>().levelToLoad);
					}
					if (but.collider.name == "FACEBOOK")
					{
						Application.OpenURL("http://www.facebook.com/ExampleGamePage");
					}
					if (but.collider.name == "TWITTER")
					{
						Application.OpenURL("http://twitter.com/ExampleGamePage");
					}
					if (but.collider.name == "SITE")
					{
						Application.OpenURL("http://www.game-site.example/");
					}
					if (but.collider.name == "CREDITS")
					{
						credits.transform.renderer.enabled = !credits.transform.renderer.enabled;
						credits.collider.enabled = !credits.collider.enabled;
					}
				}
			}
		}

		// Set after the input check, so input on the first frame is ignored.
		isEnabled = true;
		
		// In the editor the latch clears when no touch is down; in builds it clears when the
		// primary mouse button is up.
		if (Application.isEditor)
		{
			if (Input.touchCount == 0)
				buttonDown = false;
		}
		if (!Application.isEditor) 
		{
			if (!Input.GetKey(KeyCode.Mouse0))
			{
				buttonDown = false;	
			}
		}
	}
}
