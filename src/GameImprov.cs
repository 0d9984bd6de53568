/*
 * A debug screen. At startup it builds one long text report from PlayerPrefs (device info, key
 * totals per stage, purchase states and per-level counters) and draws it as a single scrollable
 * label. Touch scrolls the label on devices and the arrow keys scroll it in the editor; both cap
 * its top at 50 pixels. Right Shift+D, or holding Menu for over 3 seconds, wipes all prefs. Escape
 * leaves for stage selection, and turning the device upside down opens the timing screen.
 */
using UnityEngine;

public class GameImprov : MonoBehaviour
{
    public Font myFont;

    GUIStyle style = new GUIStyle();
    /// <summary>
    /// Top of the label in screen pixels. Scrolling lowers it, and it is capped at 50 so the text
    /// cannot be pulled below its starting place.
    /// </summary>
    int y = 50;

    string deviceSystemText;
    string LevelStatText;
    string GameStatText;

    int midScreen;

    string deviceType;
    string deviceModel;
    string deviceID;
    string systemLang;
    string systemTime;
    string systemHours;
    string systemMinutes;
    string systemDate;

    bool isResetting;
    float resetTimer;

    void Awake()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        style.font = myFont;
        style.normal.textColor = Color.black;

        // Touches above this row scroll the text one way and touches below it scroll the other
        // way.
        midScreen = Screen.height / 2;

        if (Application.platform == RuntimePlatform.Android)
        {
            deviceType = "Android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            deviceType = "iOS";
        }
        else
        {
            deviceType = "Desktop";
        }

        deviceModel = SystemInfo.deviceModel;
        deviceID = SystemInfo.deviceUniqueIdentifier;
        systemLang = Application.systemLanguage.ToString();

        MakeText();
    }

    void MakeText()
    {
        // The report is built only once, so counters that change while this screen is open do not
        // appear until the scene reloads.
        deviceSystemText = "Device Type ==========" + " " + deviceType + "\nDevice Code =========" + " " + PlayerPrefs.GetString("DeviceCode") + "\nSystem Language ======" + " " + systemLang + "\n\nGameplay Information\nGame Instance Code: " + PlayerPrefs.GetString("GameInstanceCode") + "\n\nGame has been loaded " + "" + PlayerPrefs.GetInt("Game_Load_Count") + " times.\n";
        LevelStatText = "LevelName  #Loaded  #Restarted  #Stuck  #Completed  #Keys\n\n";

        // Stage 0 has levels 1–10 and stages 1–11 have levels 1–20, giving 10 + 11 × 20 = 230
        // rows. A blank line follows level 10 of stage 0 and level 20 of every stage.
        for (int _stage = 0; _stage <= 11; _stage++)
        {
            for (int _level = 1; _level <= 20; _level++)
            {
                string _levelName = "STG_" + _stage + "-LVL_" + _level;

                if (_stage == 0 && _level > 10)
                    continue;

                LevelStatText += _levelName + "     \t\t\t\t" + PlayerPrefs.GetInt(_levelName + "_LoadCount") + "  \t " + "\t" + PlayerPrefs.GetInt(_levelName + "_RestartCount") + "  \t " + "\t" + PlayerPrefs.GetInt(_levelName + "_StuckCount") + "  \t " + "\t" + PlayerPrefs.GetInt(_levelName + "_CompleteCount") + "  \t " + "\t" + PlayerPrefs.GetInt(_levelName + "_KeyCount") + "\n";
                if (_stage == 0 && _level == 10)
                    LevelStatText += "\n";

                if (_level == 20)
                    LevelStatText += "\n";
            }
        }

        // Appending onto the still-null string acts as a plain assignment on this first call. A
        // purchase entry shows Locked when its key was never set.
        GameStatText += "\nGame Keys in Stage 0 ==TUTORIAL==" + " " + PlayerPrefs.GetInt("Stage0Keys").ToString() + "\nGame Keys in Stage 1 ===FOREST===" + " " + PlayerPrefs.GetInt("Stage1Keys").ToString() + "\nGame Keys in Stage 2 =DUCK  POND=" + " " + PlayerPrefs.GetInt("Stage2Keys").ToString() + "\nGame Keys in Stage 3 =CORN FIELD=" + " " + PlayerPrefs.GetInt("Stage3Keys").ToString() + "\nGame Keys in Stage 4 =VEG  PATCH=" + " " + PlayerPrefs.GetInt("Stage4Keys").ToString() + "\nGame Keys in Stage 5 =FARM HOUSE=" + " " + PlayerPrefs.GetInt("Stage5Keys").ToString() + "\nGame Keys in Stage 6 =HEN  HOUSE=" + " " + PlayerPrefs.GetInt("Stage6Keys").ToString() + "\nGame Keys in Stage 7 ============" + " " + PlayerPrefs.GetInt("Stage7Keys").ToString() + "\nGame Keys in Stage 8 ============" + " " + PlayerPrefs.GetInt("Stage8Keys").ToString() + "\nGame Keys in Stage 9 ============" + " " + PlayerPrefs.GetInt("Stage9Keys").ToString() + "\nGame Keys in Stage 10 ===========" + " " + PlayerPrefs.GetInt("Stage10Keys").ToString() + "\nGame Keys in Stage 11 ===========" + " " + PlayerPrefs.GetInt("Stage11Keys").ToString() + "\n\nIn App Purchasing\nStage 0 ==TUTORIAL== Default Game Content\nStage 1 ===FOREST=== Default Game Content\nStage 2 =DUCK  POND= Default Game Content\n\nStage 3 & 4 == CORN FIELD & VEGETABLE PATCH ==" + " " + PlayerPrefs.GetString("PURCHASE_corn_and_veg", "Locked") + "\nStage 5 & 6 ==    FARM HOUSE & HEN HOUSE    ==" + " " + PlayerPrefs.GetString("PURCHASE_farm_and_hen", "Locked") + "\nStage 7 & 8 ==  ESKIMO VILLAGE & NORTH POLE ==" + " " + PlayerPrefs.GetString("PURCHASE_eskimo_and_north", "Locked") + "\n\n\n";
    }

    void Update()
    {
        if (Input.touchCount > 0 && !Application.isEditor)
        {
            // Speed grows with the finger count; for example, two fingers scroll 10 pixels per
            // frame.
            int _scrollSpeed = 5 * Input.touchCount;

            if (Input.GetTouch(0).position.y > midScreen)
            {
                y += _scrollSpeed;
            }
            else
            {
                y -= _scrollSpeed;
            }
            
            if (y > 50)
            {
                y = 50;
            }
        }

        if (Application.isEditor)
        {
            if (Input.GetKey(KeyCode.DownArrow))
            {
                y -= (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ? 10 : 5);
            }

            if (Input.GetKey(KeyCode.UpArrow))
            {
                y += (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ? 10 : 5);
            }

            if (y > 50)
            {
                y = 50;
            }
        }

        if (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.RightShift))
        {
            // Wipes all saved data and reloads the scene, so the report is rebuilt from empty
            // prefs.
            PlayerPrefs.DeleteAll();
            Application.LoadLevel(Application.loadedLevelName);
        }

        if (Input.GetKeyDown(KeyCode.Menu))
        {
            isResetting = true;
        }

        if (Input.GetKeyUp(KeyCode.Menu))
        {
            isResetting = false;
            resetTimer = 0f;
            // Releasing Menu cancels the hold, resets the timer and restores the background
            // colour.
            Camera.main.backgroundColor = new Color32(217, 217, 217, 5);
        }

        if (isResetting)
        {
            resetTimer += Time.deltaTime;

            // The red background after one second warns that the wipe at three seconds is close.
            if (resetTimer > 1f)
            {
                Camera.main.backgroundColor = Color.red;
            }

            if (resetTimer > 3f)
            {
                PlayerPrefs.DeleteAll();
                Application.LoadLevel(Application.loadedLevelName);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Landscape orientation is restored before leaving for stage selection.
            Screen.orientation = ScreenOrientation.LandscapeRight;
            Application.LoadLevel("StageSelection");
        }

        if(Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
        {
            // Holding the device upside down loads the DebugTimes scene in the matching
            // orientation.
            Screen.orientation = ScreenOrientation.PortraitUpsideDown;
            Application.LoadLevel("DebugTimes");
        }
    }

    void OnGUI() {

        // The 10000-pixel height gives the whole report room in one label; scrolling only moves
        // its top.
        GUI.Label(new Rect(10, y, Screen.width, 10000), deviceSystemText + GameStatText + LevelStatText, style);
    }
}
