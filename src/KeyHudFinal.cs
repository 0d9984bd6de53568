/*
 * Shows the level manager's key total at HUDPoint's screen position, in a 200 by 150 label area.
 * The position is resolved directly in Awake, so drawing starts at once. The count changes only
 * when UpdateScore copies GetKeyCount from the manager, replacing the value rather than adding to
 * it.
 */
using UnityEngine;

public class KeyHudFinal : MonoBehaviour {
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
	private float styleWidth = 400;
	private float styleHeight = 300;
	
	void Awake()
	{
		FindLoc();
		style.font = font;
		style.alignment = TextAnchor.MiddleLeft;
	}

	void FindLoc(){
		HUDScreenPoint = Camera.main.WorldToScreenPoint(HUDPoint.transform.position);
		HUDScreenPoint.y = -(HUDScreenPoint.y - Screen.height);
		displayHUD = true;
	}//End
	
	public void UpdateScore () {
		keyCollectionCount = GameObject.Find("_GAME_LEVEL_MANAGER").GetComponent<GameLevelManager>().GetKeyCount();
	}//End
	
	void OnGUI()
	{
		string text = keyCollectionCount.ToString();
		if (displayHUD) { 
			// Outline width follows screen density: 90 dpi gives 2 pixels and 450 dpi gives 10; a
			// density of 0 gives no visible outline.
			float offset = Screen.dpi / 45;
			//Subtle Outline
			style.normal.textColor = Color.black;
			// Eight black copies, four straight and four diagonal, surround the text before the
			// gold one is drawn over them.
			GUI.Label(new Rect(HUDScreenPoint.x - offset, HUDScreenPoint.y, styleWidth/2, styleHeight/2), text, style);
			GUI.Label(new Rect(HUDScreenPoint.x + offset, HUDScreenPoint.y, styleWidth/2, styleHeight/2), text, style);
			GUI.Label(new Rect(HUDScreenPoint.x, HUDScreenPoint.y - offset, styleWidth/2, styleHeight/2), text, style);
			GUI.Label(new Rect(HUDScreenPoint.x, HUDScreenPoint.y + offset, styleWidth/2, styleHeight/2), text, style);
			//Corners
			GUI.Label(new Rect(HUDScreenPoint.x + offset, HUDScreenPoint.y + offset, styleWidth/2, styleHeight/2), text, style);
			GUI.Label(new Rect(HUDScreenPoint.x + offset, HUDScreenPoint.y - offset, styleWidth/2, styleHeight/2), text, style);
			GUI.Label(new Rect(HUDScreenPoint.x - offset, HUDScreenPoint.y + offset, styleWidth/2, styleHeight/2), text, style);
			GUI.Label(new Rect(HUDScreenPoint.x - offset, HUDScreenPoint.y - offset, styleWidth/2, styleHeight/2), text, style);
			//Writing the actual count
			style.normal.textColor = new Color32(248,197,051, 255);
			GUI.Label(new Rect(HUDScreenPoint.x, HUDScreenPoint.y, styleWidth/2, styleHeight/2), text, style);
		}
	}
}
