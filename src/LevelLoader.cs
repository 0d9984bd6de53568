using UnityEngine;

/// <summary>
/// This script loads our levels based off the names of the objects, if you name the level to load on the scene the same, you don't need a special script
/// Also named LevelLoader, it's probably not the cleanest method, but it works
/// </summary>
public class LevelLoader : MonoBehaviour {
	
	/// <summary>
	/// isEnabled is never cleared in this class, and Update sets it back to true on any frame
	/// without touches.
	/// </summary>
	public bool isEnabled;
	private bool buttonDown;
	public int allKeys;
	private int keyUpdates;
	
	void Update () 
	{
		#region TouchLoader
		if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
		{
			if (isEnabled && !buttonDown)
			{
				// buttonDown keeps one press from firing again on later frames until the release
				// check at the end of Update clears it.
				buttonDown = true;
				// A held left mouse button picks the mouse position, otherwise the first touch is
				// used.
				Ray ray = Input.GetMouseButton(0) ? Camera.main.ScreenPointToRay(Input.mousePosition) : Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
	
				RaycastHit hit = new RaycastHit();
				// The ray only reaches 20 world units, so buttons must sit within that distance of
				// the camera.
				if (Physics.Raycast(ray, out hit, 20)) 
				{
					if (hit.collider.tag == "BT_LevelButton")
					{
						string name = hit.collider.name;
						GameObject stats = GameObject.Find("LevelStats");
						if (stats != null)
						{
							// Stats are written before the load so LevelStatistics holds the
							// chosen stage and level, with keys reset to zero.
							LevelStatistics setStats = stats.GetComponent<LevelStatistics>();
							setStats.levelNum = hit.collider.gameObject.GetComponent<LevelButton>().levelNum;
							setStats.stageNum = hit.collider.gameObject.GetComponent<LevelButton>().stageNum;
							setStats.collectedKeys = 0;
						}
						
						// Unlike the basic-button path, this Find has no null check, so a missing
						// LoadingScreen stops the load.
						GameObject.Find("LoadingScreen").GetComponent<Container>().BeginLoad();
						Application.LoadLevel(name);
						
						// The load count is stored per button name, so renaming the buttons starts
						// new counters.
						int currTimesLoaded = PlayerPrefs.GetInt(name + "_LoadCount");
						currTimesLoaded++;
						PlayerPrefs.SetInt(name + "_LoadCount", currTimesLoaded);
					}
					else if (hit.collider.tag == "BT_BasicButton")
					{
						BasicButton basicB = hit.collider.GetComponent<BasicButton>();
						
						DestroyLevelSound();
						GameObject LoadingScreen = GameObject.Find("LoadingScreen");
						if (LoadingScreen != null)
						{
							Container loadingContainer = LoadingScreen.GetComponent<Container>();
							loadingContainer.BeginLoad();
						}
						Application.LoadLevel(basicB.levelToLoad);
					}
				} 		
			}
		}
		
		if (Input.touchCount == 0)
		{
			isEnabled = true;	
		}
		
		// In the editor release is judged by touch count, on devices by the left mouse button.
		if (Application.isEditor && Input.touchCount == 0)
		{
			buttonDown = false;	
		}
		if (!Application.isEditor && !Input.GetKey(KeyCode.Mouse0))
		{
			buttonDown = false;	
		}
		#endregion
	}
	
	private void DestroyLevelSound()
	{
		GameObject sound = GameObject.Find("AudioSource");
		if (sound != null)
		{
			Destroy (sound);	
		}
	}
	
	public void UpdateKeys()
	{
		keyUpdates++;
		
		PlayerPrefs.SetInt("Stage" + GameObject.Find("_Level_Selection").GetComponent<LevelSelection>().stageNumber + "Keys", allKeys);
		GameObject.Find("KeyCounterLevel").GetComponent<KeyHudLevelSelect>().UpdateKeyHUD();

		
		// Levels are unlocked once, when every button of the stage has added its keys.
		if (keyUpdates == GameObject.Find("_Level_Selection").GetComponent<LevelSelection>().buttonQuantity)
		{
			GameObject[] buttons = GameObject.FindGameObjectsWithTag("BT_LevelButton");
			foreach (GameObject button in buttons)
			{
				button.GetComponent<LevelButton>().UnlockLevels(allKeys);
			}
		}
	}
}
