/*
 * Level-select version of the key display: it restores Time.timeScale to 1 on load and shows the
 * key count saved for the selected stage. UpdateKeyHUD reads PlayerPrefs under "Stage" plus
 * stageNumber plus "Keys", so stage 2 reads Stage2Keys, and a missing key yields 0.
 */
using UnityEngine;

public class KeyHudLevelSelect : MonoBehaviour {
	//Variables for the drawing
	bool displayHUD = true;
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
		// Any time scale left from an earlier scene is reset to normal speed here.
		Time.timeScale = 1f;
		Invoke("FindLoc",0.01f);
		style.font = font;
		style.alignment = TextAnchor.MiddleLeft;
	}

	void FindLoc(){
		HUDScreenPoint = Camera.main.WorldToScreenPoint(HUDPoint.transform.position);
		HUDScreenPoint.y = -(HUDScreenPoint.y - Screen.height);
		displayHUD = true;
	}//End
	
	public void UpdateKeyHUD () {
		keyCollectionCount = PlayerPrefs.GetInt("Stage" + GameObject.Find("_Level_Selection").GetComponent<LevelSelection>().stageNumber + "Keys");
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
