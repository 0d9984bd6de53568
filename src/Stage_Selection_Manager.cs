using UnityEngine;

// This Script reads the "Levels" button. If the button is clicked, 
// the scene transitions to one of the scenes containing main game play.
public class Stage_Selection_Manager : MonoBehaviour {
	/// <summary>
	/// Cleared when a touch moves more than 5 pixels in a frame, so a swipe is never treated as a
	/// tap until every finger lifts and the flag resets.
	/// </summary>
	bool tapCheck = true; // check if damping factors on touch input stop touch from registering as button tap
// used to control the tap that button isn't assigned for playing unless desired.
	bool callTouch;
	// the time needed until the mouse can be used to push buttons
	bool tapDelay;
		Vector3 tapPoint;
		public Material loadMat;
		bool isEnabled;
	void Update () {
		// button picking algorithm, check the touches!
		if ( tapDelay ) { // used to null the first press
			if( Input.touchCount > 0 && tapCheck ) { // 1 tap and true
				callTouch = true;
				Touch a= Input.GetTouch(0);
				
				// grab the axis displacement move amount
				if( Mathf.Abs(a.deltaPosition.x) > 5.0f ) {
					callTouch = false;
					tapCheck = false;
				}
				if( Mathf.Abs(a.deltaPosition.y) > 5.0f ) {
					callTouch = false;
					tapCheck = false;
				}
				
				// The position is stored each frame because the raycast runs only after the finger
				// lifts, when the touch itself is gone.
				tapPoint = a.position; // assign finger vector3 position based on screen touch coordinates
			}
			// Selection fires on release, not on press, so a drag that exceeds the threshold at
			// any point cancels it.
			if( Input.touchCount == 0 && callTouch){ // no touches
				callTouch = false;
				// do something with the button mat
				Ray ray = Camera.main.ScreenPointToRay(tapPoint);
				RaycastHit hit = new RaycastHit();
				// Hits beyond 20 units from the camera are ignored.
				if(Physics.Raycast ( ray, out hit, 20.0f)){ // check if there is a colliding bit
					// A level button carries its scene name as its object name.
					if(hit.collider.tag == "BT_LevelButton") { // make sure we only choose something that will actually work
						Application.LoadLevel(hit.collider.name);
					}
					else if (hit.collider.tag == "BT_BasicButton"){
						BasicButton a = hit.collider.GetComponent<BasicButton>();
						if( a.stageSelectBut )
							hit.collider.gameObject.renderer.material = loadMat;
						GameObject o = hit.collider.gameObject;
						
						
						if(o != null)
						{
							ButtonSize bs = o.GetComponent<ButtonSize>();
							bs.banner.SetActiveRecursively(false);
						}
						
						
						// The stage number must be written before the scene loads so the next
						// scene can read it from this object.
						LevelStatistics ls = GameObject.Find("LevelStats").GetComponent<LevelStatistics>();
						
						
						// Scene names not listed leave the stage number unchanged and only load
						// the scene.
						switch(a.levelToLoad)
						{
						case "Stage_0_LevelSelect":
							ls.stageNum = 0;
							break;
						case "Stage_1_LevelSelect":
							ls.stageNum = 1;
							break;
						case "Stage_2_LevelSelect":
							ls.stageNum = 2;
							break;
						case "Stage_3_LevelSelect":
							ls.stageNum = 3;
							break;
						case "Stage_4_LevelSelect":
							ls.stageNum = 4;
							break;
						case "Stage_5_LevelSelect":
							ls.stageNum = 5;
							break;
						case "Stage_6_LevelSelect":
							ls.stageNum = 6;
							break;
						case "Stage_7_LevelSelect":
							ls.stageNum = 7;
							break;
						case "Stage_8_LevelSelect":
							ls.stageNum = 8;
							break;
						case "Stage_9_LevelSelect":
							ls.stageNum = 9;
							break;
						case "Stage_10_LevelSelect":
							ls.stageNum = 10;
							break;
						case "Stage_11_LevelSelect":
							ls.stageNum = 11;
							break;
						case "Stage_12_LevelSelect":
							ls.stageNum = 12;
							break;
						case "PlayScene":
							GameObject.Find("LoadingScreen").GetComponent<Container>().BeginLoad();
							break;
						}
						
						// Loads the scene even for names without a case above.
						Application.LoadLevel(a.levelToLoad);
					}	
				}
			}
			// clear flags once no touches remain
			if( Input.touchCount == 0){
				// Reset on every frame without touches, so one gesture never carries its swipe
				// state into the next.
				callTouch = false;
				tapCheck = true;
			}
		}
		if (Input.touchCount == 0)
			tapDelay = true;
		
		// the above is for touch cells, this is for mouse cells
		if(Application.isEditor) { // mouse cells.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if(Input.GetMouseButtonDown(0)){
				if(Physics.Raycast ( ray, out hit, 20.0f)){ // check if there is a colliding bit
					if(hit.collider.tag == "BT_BasicButton"){
						BasicButton a = hit.collider.GetComponent<BasicButton>();
						if( a.stageSelectBut )
							hit.collider.gameObject.renderer.material = loadMat;
						
						LevelStatistics ls = null;
						GameObject g = GameObject.Find("LevelStats");
						// Unlike the touch path, a missing stats object here still lets the scene
						// load.
						if(g != null)
						{
							ls = g.GetComponent<LevelStatistics>();
							switch(a.levelToLoad)
							{
							case "Stage_0_LevelSelect":
								ls.stageNum = 0;
								break;
							case "Stage_1_LevelSelect":
								ls.stageNum = 1;
								break;
							case "Stage_2_LevelSelect":
								ls.stageNum = 2;
								break;
							case "Stage_3_LevelSelect":
								ls.stageNum = 3;
								break;
							case "Stage_4_LevelSelect":
								ls.stageNum = 4;
								break;
							case "Stage_5_LevelSelect":
								ls.stageNum = 5;
								break;
							case "Stage_6_LevelSelect":
								ls.stageNum = 6;
								break;
							case "Stage_7_LevelSelect":
								ls.stageNum = 7;
								break;
							case "Stage_8_LevelSelect":
								ls.stageNum = 8;
								break;
							case "Stage_9_LevelSelect":
								ls.stageNum = 9;
								break;
							case "Stage_10_LevelSelect":
								ls.stageNum = 10;
								break;
							case "Stage_11_LevelSelect":
								ls.stageNum = 11;
								break;
							case "Stage_12_LevelSelect":
								ls.stageNum = 12;
								break;
							case "PlayScene":
								GameObject.Find("LoadingScreen").GetComponent<Container>().BeginLoad();
								break;
							};
						}
						Application.LoadLevel(a.levelToLoad);
					}
				}
			}
		}
	}
}
