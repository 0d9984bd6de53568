/*
 * Ends the level with a win. When the bear enters the trigger, a check is scheduled for 1.4
 * seconds later. If the bear is still inside then, the check freezes time, shows the Win screen on
 * the pause overlay, and hides the navigation and entity objects. Leaving the trigger before then
 * clears bearIn, so the check does nothing.
 */
using UnityEngine;

public class ExitDoor : MonoBehaviour {

    GameObject overlay_scr;
    Overlay overlay;
    GameObject HUD;
    GameObject NAV;

    bool bearIn;

    void Awake()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, 2f);

        // The overlay object is the level manager's pause overlay, the same one TrapTile uses for
        // its Stuck screen.
        overlay_scr = GameObject.Find("_GAME_LEVEL_MANAGER").GetComponent<GameLevelManager>().pause_ovr;

        HUD = GameObject.Find("ENTITIES");
        NAV = GameObject.Find("NAVIGATION");
    }

	void OnTriggerEnter (Collider collider) {
        if(collider.transform.tag == "Bear")
        {
            bearIn = true;

            // Each entry replaces the check that an earlier entry scheduled.
            CancelInvoke("CallEndGame");
            Invoke("CallEndGame", 1.4f);
        }
	}

    void OnTriggerExit(Collider collider)
    {
        if (collider.transform.tag == "Bear")
        {
            bearIn = false;
        }
    }

    void CallEndGame()
    {
        if(!bearIn)
        {
            return;
        }

        Time.timeScale = 0f;
        overlay_scr.SetActiveRecursively(true);
        overlay = overlay_scr.GetComponent<Overlay>();
        overlay.DisplayScreen("Win");
        NAV.SetActiveRecursively(false);
        HUD.SetActiveRecursively(false);
    }
}
