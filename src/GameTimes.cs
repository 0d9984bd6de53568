/*
 * A debug screen showing the stored total run time and each level's stored time string. The text
 * is built once from PlayerPrefs in Awake and drawn as one scrollable label. Scrolling works as in
 * GameImprov: touch on devices and arrow keys in the editor, with the top capped at 50 pixels.
 * Turning the device to portrait loads the DeviceInfo scene.
 */
using UnityEngine;

public class GameTimes : MonoBehaviour
{
    public Font myFont;

    GUIStyle style = new GUIStyle();
    int y = 50;

    int midScreen;

    string levelTimes;

    void Awake()
    {
        style.font = myFont;
        style.normal.textColor = Color.black;

        midScreen = Screen.height / 2;

        MakeText();
    }

    void MakeText()
    {
        levelTimes = "The last the the game was played, it was played for : " + PlayerPrefs.GetInt("Game_RunTime") + "\n\nLevel Play Times:\n\n";

        // These are the same 230 level names as the other reports, with stage 0 stopping at level
        // 10.
        for (int _stage = 0; _stage <= 11; _stage++)
        {
            for (int _level = 1; _level <= 20; _level++)
            {
                string _levelName = "STG_" + _stage + "-LVL_" + _level;

                if (_stage == 0 && _level > 10)
                    continue;

                // Times are read as strings, so a level with no stored entry shows nothing after
                // the equals sign.
                levelTimes += "\n" + _levelName + " =  " + PlayerPrefs.GetString(_levelName + "TimeCount");
                if (_stage == 0 && _level == 10)
                    levelTimes += "\n";

                if (_level == 20)
                    levelTimes += "\n";
            }
        }
    }

    void Update()
    {
        if (Input.touchCount > 0 && !Application.isEditor)
        {
            int _scrollSpeed = 5 * Input.touchCount;

            // A touch in the upper half moves the text down and one in the lower half moves it up;
            // more fingers scroll faster.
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

        if (Input.deviceOrientation == DeviceOrientation.Portrait)
        {
            Screen.orientation = ScreenOrientation.Portrait;
            Application.LoadLevel("DeviceInfo");
        }
    }

    void OnGUI()
    {

        GUI.Label(new Rect(10, y, Screen.width, 10000), levelTimes, style);
    }
}
