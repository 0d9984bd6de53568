/*
 * Switches an in-level overlay between pause, win, stuck and reset layouts by turning groups of
 * GameObjects on and off. It also records per-level progress in PlayerPrefs. DisplayScreen takes a
 * type string: "Win", "Stuck" and "Reset" each have their own layout, and any other string shows
 * the pause layout. The win path reads level and stage numbers from the LevelStatistics component.
 * It shows the next-level button only if the stage's saved keys plus the keys collected in this
 * run meet a threshold. It then saves the best key count and the completion count.
 */
using UnityEngine;


public class Overlay : MonoBehaviour 
{

    public bool finalLevel;
    public GameObject Congrats;
    public GameObject Pause;
    public GameObject Stuck; 
    public GameObject Arrows;
    public GameObject Entities;
    public GameObject Navigation;
    public GameObject NextLevel;
    public GameObject TryAgain;
    public GameObject MainMenu;
    public GameObject resumeButton;
    public GameObject Key;
    string levelName;
    bool isStuck;
    public int keyCountForStage;
    public LevelStatistics ls;
    public int levelNum;
    public int stageNum;

    void Awake()
    {
        // The scene name is cached here and used as the prefix of the "_CompleteCount" and
        // "_StuckCount" keys.
        levelName = Application.loadedLevelName;
    }

	public void DisplayScreen(string type)
	{
        // The Stuck case sets isStuck and nothing here clears it, so once that screen appears no
        // later call changes the overlay.
        if (!isStuck)
        {
            switch (type)
            {
                // Any type not matched below, such as "Pause", gives the pause layout with the
                // resume and try-again buttons.
                default:
                    //DISPLAY PAUSE
                    Congrats.SetActiveRecursively(false);
                    Pause.SetActiveRecursively(true);
                    Stuck.SetActiveRecursively(false);
                    Arrows.SetActiveRecursively(false);
                    resumeButton.SetActiveRecursively(true);

                
                    Entities.SetActiveRecursively(false);
                    Navigation.SetActiveRecursively(false);
                    Key.SetActiveRecursively(false);
                    NextLevel.SetActiveRecursively(false);
                    TryAgain.SetActiveRecursively(true);

                    break;

                case "Win":
                    bool isNextLevelAvailable = true;
                    keyCountForStage = PlayerPrefs.GetInt("Stage" + stageNum + "Keys");

                    // If no object named LevelStats exists, ls keeps the reference it already
                    // holds, for example one set in the inspector.
                    GameObject levelStatistics = GameObject.Find("LevelStats");

                    if(levelStatistics != null)
                    {
                        ls = levelStatistics.GetComponent<LevelStatistics>();
                    }   

                    levelNum = ls.levelNum;
                    stageNum = ls.stageNum;
                    // The stage total is the saved stage key count plus the keys collected this
                    // run, for example 8 saved + 3 collected = 11.
                    keyCountForStage = PlayerPrefs.GetInt("Stage" + stageNum + "Keys") + ls.collectedKeys;

                    // Levels 5, 10 and 15 offer the next level only if the stage total reaches 10,
                    // 20 and 30. At level 10, a total of 11 hides NextLevel. Level 20 is marked as
                    // final.
                    if(levelNum == 5 || levelNum == 10 || levelNum == 15 || levelNum == 20)
                    {
                        switch(levelNum)
                        {
                            case 5:
                                if(keyCountForStage < 10)
                                {
                                    isNextLevelAvailable = false;
                                }
                                Debug.Log("5xxx");
                                break;

                            case 10:
                                    if(keyCountForStage < 20)
                                    {
                                        isNextLevelAvailable = false;
                                    }
                                Debug.Log("10xxx");
                                break;

                            case 15:
                                    if(keyCountForStage < 30)
                                    {
                                        isNextLevelAvailable = false;
                                    }
                                Debug.Log("15xxx");
                                break;

                            case 20:

                                    finalLevel = true;
                                Debug.Log("20xxx");
                                break;
                        }
                    }

                    // Stage 0 ends at level 10 whatever the key count, so no next level is offered
                    // there.
                    if(stageNum == 0 && levelNum == 10)
                    {
                        finalLevel = true;
                        isNextLevelAvailable = false;
                    }

                    Congrats.SetActiveRecursively(true);
                    Pause.SetActiveRecursively(false);
                    Stuck.SetActiveRecursively(false);
                    Arrows.SetActiveRecursively(false);
                    resumeButton.SetActiveRecursively(false);
                
                    Entities.SetActiveRecursively(false);
                    Navigation.SetActiveRecursively(false);
                    NextLevel.SetActiveRecursively(isNextLevelAvailable);
                    TryAgain.SetActiveRecursively(false); 
                

                    Key.SetActiveRecursively(true);
                    
                    Key.GetComponent<KeyHudFinal>().UpdateScore();
                
                    // With no next level to offer, the main-menu button moves to local x = 0,
                    // centring it in its parent, and NextLevel stays hidden.
                    if (finalLevel || !isNextLevelAvailable)
                    {
                        Vector3 pos = MainMenu.transform.localPosition;
                        pos.x = 0;
                        MainMenu.transform.localPosition = pos;
                        NextLevel.SetActiveRecursively(false);
                    }   
                
                

                    string keyPref = Application.loadedLevelName + "_KeyCount";
                    // The saved count is replaced only when this run's count is higher.
                    // PlayerPrefs.GetInt returns 0 for a missing key, so the first win with any
                    // keys stores its count.
                    int keysCollected = GameObject.Find("_GAME_LEVEL_MANAGER").GetComponent<GameLevelManager>().GetKeyCount();
                    if (PlayerPrefs.GetInt(keyPref) < keysCollected)
                        PlayerPrefs.SetInt(keyPref, keysCollected);

                    //UPDATED WIN COUNT EVERYTIME COMPLETED
                    int completeCount = PlayerPrefs.GetInt(levelName + "_CompleteCount");
                    // This count grows by one on every win, not just the first, for example 2
                    // becomes 3.
                    completeCount++;
                    PlayerPrefs.SetInt(levelName + "_CompleteCount", completeCount);
                    break;

                case "Stuck":
                    isStuck = true;
                    Congrats.SetActiveRecursively(false);
                    Pause.SetActiveRecursively(false);
                    Stuck.SetActiveRecursively(true);
                    Arrows.SetActiveRecursively(false);
                    resumeButton.SetActiveRecursively(false);
                
                    Entities.SetActiveRecursively(false);
                    Navigation.SetActiveRecursively(false);
                    Key.SetActiveRecursively(false);
                
                    NextLevel.SetActiveRecursively(false);
                    TryAgain.SetActiveRecursively(true);
                
                    // Every stuck screen adds one to the scene's stuck counter, which starts from
                    // 0 when the key is missing.
                    int stuckCount = PlayerPrefs.GetInt(levelName + "_StuckCount");
                    stuckCount++;
                    PlayerPrefs.SetInt(levelName + "_StuckCount", stuckCount);
                    
                    break;
            
                // Reset hides every overlay panel and turns the gameplay objects back on: arrows,
                // entities and navigation.
                case "Reset":
                    Congrats.SetActiveRecursively(false);
                    Pause.SetActiveRecursively(false);
                    Stuck.SetActiveRecursively(false);
                    
                    resumeButton.SetActiveRecursively(false);
                    
                    
                    Key.SetActiveRecursively(false);
                    NextLevel.SetActiveRecursively(false);
                    TryAgain.SetActiveRecursively(false);
                    Arrows.SetActiveRecursively(true);
                    
                    Entities.SetActiveRecursively(true);
                    Navigation.SetActiveRecursively(true);
			
                    break;
            }
        }
    }
}
