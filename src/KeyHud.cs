/*
 * Draws a running key count at the screen position of HUDPoint, increased by one on each UpdateInt
 * call. The position is resolved 0.01 seconds after Awake through Invoke, and nothing is drawn
 * before that. The number gets a black outline from four copies shifted 2 pixels, with the gold
 * label drawn on top.
 */
using UnityEngine;

public class KeyHud : MonoBehaviour {
	//Variables for the drawing
	bool displayHUD = false;
	public GameObject HUDPoint;
	private Vector2 HUDScreenPoint;
	//HUD stuff
	private int keyCollectionCount = 0;
	public Font font;
	private int originalQuantity;
	//Style
	GUIStyle style = new GUIStyle();
	private float styleWidth = 150;
	private float styleHeight = 100;
	
	void Awake()
	{
		Invoke("FindLoc",0.01f);
		style.font = font;
		style.alignment = TextAnchor.MiddleLeft;
	}

	void FindLoc(){
		HUDScreenPoint = Camera.main.WorldToScreenPoint(HUDPoint.transform.position);
		// Flips from screen space, origin at the bottom, to GUI space, origin at the top: y 700 on
		// an 800-pixel screen becomes 100.
		HUDScreenPoint.y = -(HUDScreenPoint.y - Screen.height);
		displayHUD = true;
	}//End
	
	public void UpdateInt () {
		keyCollectionCount++;
	}//End
	
	
	void OnGUI()
	{
		string text = keyCollectionCount.ToString();
		if (displayHUD) { 
			float offset = 2f;
			//Subtle Outline
			style.normal.textColor = Color.black;
			GUI.Label(new Rect(HUDScreenPoint.x - offset, HUDScreenPoint.y, styleWidth/2, styleHeight/2), text, style);
			GUI.Label(new Rect(HUDScreenPoint.x + offset, HUDScreenPoint.y, styleWidth/2, styleHeight/2), text, style);
			GUI.Label(new Rect(HUDScreenPoint.x, HUDScreenPoint.y - offset, styleWidth/2, styleHeight/2), text, style);
			GUI.Label(new Rect(HUDScreenPoint.x, HUDScreenPoint.y + offset, styleWidth/2, styleHeight/2), text, style);
			//Writing the actual count
			style.normal.textColor = new Color32(238,187,051, 255);
			GUI.Label(new Rect(HUDScreenPoint.x, HUDScreenPoint.y, styleWidth/2, styleHeight/2), text, style);
		}
	}
}
