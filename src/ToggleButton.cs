using UnityEngine;


/**
	Class used for the settings toggle buttons on / off
*/
public class ToggleButton : MonoBehaviour 
{
	/**
		Graphic used in selecting times on / off
	*/
	public GameObject myGraphic;
	
	/**
		Up material for button
	*/
	public Material bUp;
	
	
	/**
		Down material for button
	*/
	public Material bDown;
	
	
	/// <summary>
	/// onOff starts false, so the first toggle shows the down material.
	/// </summary>
	private bool onOff;
	private bool tapped;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Reacts once a touch is down, and then reads the first touch.
		if (Input.touchCount > 0 && !tapped)
		{
			tapped = true;
			Ray inputRay = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
		
			// Only this button's own collider within 5 units toggles it.
			RaycastHit hit;
			if (Physics.Raycast(inputRay, out hit, 5) && hit.collider == collider)
			{
				Toggle();
			}
		}
		
		// Re-arms only once every touch is released.
		if (Input.touchCount == 0)
			tapped = false;
	}
	
	/**
		Toggle Method for the Toggle Buttons.
	*/
	
	void Toggle()
	{
		if (onOff)
		{
			myGraphic.renderer.material = bUp;
			onOff = !onOff;
		}
		else
		{
			myGraphic.renderer.material = bDown;
			onOff = !onOff;
		}
	}
}
