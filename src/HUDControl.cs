/*
 * Shows a remaining-item count above a placement button and enables its collider while items
 * remain. Awake reads the starting count for the chosen type from the level manager, which it
 * finds by name. FindLoc then converts a world anchor to GUI coordinates, and OnGUI draws the
 * number only after that has happened. UpdateInt lowers the count and Replenish raises it.
 */
using UnityEngine;

public class HUDControl : MonoBehaviour {

	private bool displayHUD;
	
	public GameObject HUDPoint;
	
	private GameLevelManager gameManager;
	
	
	private Vector2 HUDScreenPoint;
	
	private int displayintMAX;
	
	public enum types
	{
		Default_Blank, Balloon, Hopper, Stick, Trampoline, Marsh, Ladder
	}
	
	public types type;
	
	public Font font;
	
	private GUIStyle style = new GUIStyle();
	
	private  float styleWidth = 150.0f;
	
	private float styleHeight = 100.0f;
	
	private int originalQuantity;

	// Use this for initialization
	void Awake () 
	{
		gameManager = GameObject.Find("_GAME_LEVEL_MANAGER").GetComponent<GameLevelManager>();
		
		HUDPoint.transform.localPosition = new Vector3(-1,-2,0);
		
		// Until FindLoc runs, about 0.01 s later, OnGUI draws nothing.
		Invoke("FindLoc",0.01f);
		
		// Default_Blank has no case, so its count stays 0.
		switch (type)
		{
			case types.Balloon:
			{displayintMAX = gameManager.balloonQuantity;break;}
			case types.Hopper:
			{displayintMAX = gameManager.hopperQuantity;break;}
			case types.Ladder:
			{displayintMAX = gameManager.ladderQuantity;break;}
			case types.Marsh:
			{displayintMAX = gameManager.marshMallowQuantity;break;}
			case types.Stick:
			{displayintMAX = gameManager.stickQuantity;break;}
			case types.Trampoline:
			{displayintMAX = gameManager.CushionQuantity;break;}
		}
		
		
		style.font = font;
		style.fontSize = 100;
		style.alignment = TextAnchor.MiddleCenter;	//center the text
	}
	
	void FindLoc()
	{
		HUDScreenPoint = Camera.main.WorldToScreenPoint(HUDPoint.transform.position);
			
		// Screen points count y up from the bottom, while GUI rects count down from the top. On a
		// 768-pixel screen, 700 becomes 68.
		HUDScreenPoint.y = -(HUDScreenPoint.y - Screen.height);
		displayHUD = true;
	}
	
	// Update is called once per frame
	
	void Update () 
	{
		// This only enables the collider; nothing here disables it at zero.
		if (displayintMAX > 0)
		{
			collider.enabled = true;
		}
	}
	
	public void UpdateInt()
	{
			displayintMAX --;
	}
	
	public void Replenish()
	{
		
		displayintMAX ++;
		if (displayintMAX > 0)
			this.transform.collider.enabled = true;
	}
	
	void OnGUI()
	{
		string displayText = displayintMAX.ToString();
		
		if (displayHUD == true)
		{
			// Four black copies offset 2 pixels in each direction, then a white copy on top, give
			// the number an outline.
			float widthAdd = 2.0f;
			
			
			style.normal.textColor = Color.black;
			GUI.Label(new Rect(HUDScreenPoint.x - widthAdd,HUDScreenPoint.y, styleWidth / 2, styleHeight / 2), displayText, style);
			GUI.Label(new Rect(HUDScreenPoint.x + widthAdd,HUDScreenPoint.y, styleWidth / 2, styleHeight / 2), displayText, style);
			
			GUI.Label(new Rect(HUDScreenPoint.x,HUDScreenPoint.y - widthAdd, styleWidth / 2, styleHeight / 2), displayText, style);
			GUI.Label(new Rect(HUDScreenPoint.x,HUDScreenPoint.y + widthAdd, styleWidth / 2, styleHeight / 2), displayText, style);
			
			
			style.normal.textColor = Color.white;
			GUI.Label(new Rect(HUDScreenPoint.x,HUDScreenPoint.y, styleWidth / 2, styleHeight / 2), displayText, style);
			
		}
		
	}
}
