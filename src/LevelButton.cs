/*
 * Level-select button that shows the saved key count for its level, decides from the total key
 * count whether it is playable, and blinks its eyes at random intervals. Start reads the count
 * stored under the object's name plus "_KeyCount" and adds it to LevelLoader's total. UnlockLevels
 * takes a key total and switches between the unlocked look tagged BT_LevelButton and the sleeping,
 * untagged locked look. The level name is drawn only while unlocked.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
	public string levelName;
	public int levelNum;
	public int stageNum;
	public bool unlocked = false;
	public GameObject numIcon;
	public GameObject pauseScreen;
	public Material zero;
	public Material one;
	public Material two;
	public Material three;
	public Font micro;
	public Font small;
	public GameObject hudLoc;
	public GameObject eyes;
	public GameObject sleeping;
	public GameObject main;
	//Locking
	public GameObject LockNum;
	public Material ten;
	public Material twenty;
	public Material thirty;
	//Style
	GUIStyle style = new GUIStyle();
	private Vector3 HUDScreenPoint;
	//Eye/Timer Control
	private float timer = 0f;
	private bool onTimer = true;
	private float timeLoop = 0f;
	
	
	void Awake(){
		main.SetActiveRecursively(true);
		sleeping.SetActiveRecursively(false);
		//Style Font/Size settings
		if(Screen.dpi > 250){
			style.font = small;
		}else{
			style.font = micro;
		}
		style.normal.textColor = Color.white;
		style.alignment = TextAnchor.MiddleCenter;
		//HUD Style Setup
		HUDScreenPoint = Camera.main.WorldToScreenPoint(hudLoc.transform.position);
		// Converts the screen y, whose origin is at the bottom, into GUI y, whose origin is at the
		// top.
		HUDScreenPoint.y = -(HUDScreenPoint.y - Screen.height);
		//Figure out what eye time to start on
		timeLoop = Random.Range(0f,15f);
	}
	
	// Use this for initialization
	void Start () {
		int keys = PlayerPrefs.GetInt(transform.name + "_KeyCount");
		// Counts outside 0 to 3 match no case and leave the icon material as it was.
		switch(keys){
			case 0:
				numIcon.renderer.material = zero;
				break;
			case 1:
				numIcon.renderer.material = one;
				break;
			case 2:
				numIcon.renderer.material = two;
				break;
			case 3:
				numIcon.renderer.material = three;
				break;
		}
		//Saftey
		if(keys > 3){
			PlayerPrefs.SetInt(transform.name + "_KeyCount",3);
		}
		
		LevelLoader levelLoader = GameObject.Find("LevelLoader").GetComponent<LevelLoader>();
		levelLoader.allKeys += keys;
		levelLoader.UpdateKeys();
	}
	
	public void UnlockLevels(int inKeyCount){
		//Unlock the first stage checker
		if(GameObject.Find("_Level_Selection").GetComponent<LevelSelection>().stageNumber == 0){
			BeUnlocked();
			return;
		}
		
		//Unlock the proper level
		numIcon.SetActiveRecursively(false);
		// A name that does not parse gives 0, which falls in no tier and leaves the icon hidden
		// and the rest of the state unchanged.
		int.TryParse(levelName, out levelNum);
		if(levelNum > 0 && levelNum <= 5){
			BeUnlocked();
		}
		//10 Unlock
		if(levelNum > 5 && levelNum <= 10){
			LockNum.renderer.material = ten;
			if(inKeyCount >= 10){
				BeUnlocked();
			}else{
				BeLocked();
			}
		}
		//20 Unlock
		else if(levelNum > 10 && levelNum <= 15){
			LockNum.renderer.material = twenty;
			if(inKeyCount >= 20){
				BeUnlocked();
			}else{
				BeLocked();
			}
		}
		//30 Unlock
		else if(levelNum > 15 && levelNum <= 20){
			LockNum.renderer.material = thirty;
			if(inKeyCount >= 30){
				BeUnlocked();
			}else{
				BeLocked();
			}
		}
	}
		
	void BeLocked(){
		unlocked = false;
		transform.tag = "Untagged";
		sleeping.SetActiveRecursively(true);
		main.SetActiveRecursively(false);
		numIcon.SetActiveRecursively(false);
		eyes.SetActiveRecursively(false);
		LockNum.SetActiveRecursively(true);
	}
	void BeUnlocked(){
		unlocked = true;
		transform.tag = "BT_LevelButton";
		sleeping.SetActiveRecursively(false);
		numIcon.SetActiveRecursively(true);
		main.SetActiveRecursively(true);
		eyes.SetActiveRecursively(true);
		LockNum.SetActiveRecursively(false);
	}
	
	void Update(){
		//What to do when on a timer
		if(onTimer){
			timer += Time.deltaTime;
			if(timer > timeLoop){
				eyes.renderer.enabled = true;
				timer = 0;
				onTimer = false;
			}
		}else{//What to do when not on a timeer
			timer += Time.deltaTime;
			if(timer > 0.2f){
				eyes.renderer.enabled = false;
				timer = 0;
				onTimer = true;
				//Reset the blink timer
				timeLoop = Random.Range(10f,20f);
			}
		}
	}
	
	void OnGUI()
	{
		//NUMBERS
		//Default look
		style.normal.textColor = Color.white;
		if (unlocked)
			GUI.Label(new Rect(HUDScreenPoint.x-225f/2, HUDScreenPoint.y-58, 225, 100), levelName, style);
	}
	
	public void MakeLocked(){
		unlocked = false;
	}
}//End Button
