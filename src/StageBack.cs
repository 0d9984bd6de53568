/*
 * Uses the same tap handling as the menu reader, but responds only to the collider named Back
 * Button Top and loads the level stored in its BasicButton. Input on the first frame is ignored,
 * and one press triggers at most one load.
 */
using UnityEngine;

public class StageBack : MonoBehaviour {

	private bool isEnabled;
	private bool buttonDown;
	
	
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
					if (but.collider.name == "Back Button Top")
					{						
						Application.LoadLevel(but.collider.GetComponent<BasicButton>().levelToLoad);
					}
				}
			}
		}

		isEnabled = true;
		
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
