/*
 * An invisible trap zone. If the bear stays inside for longer than timeToTrap seconds (1.5 by
 * default), it shows the Stuck screen on the pause overlay and freezes time. Leaving the zone
 * resets the countdown.
 */
using UnityEngine;

public class TrapTile : MonoBehaviour
{
    public float timeToTrap = 1.5f;

    GameLevelManager manager;
    Overlay ovr;
    GameObject ovrObj;
    float timer;

    bool isActive;
    bool isSent;

    void Awake()
    {
        renderer.enabled = false;
        manager = GameObject.Find("_GAME_LEVEL_MANAGER").GetComponent<GameLevelManager>();
        ovrObj = manager.pause_ovr;
        ovr = ovrObj.GetComponent<Overlay>();
    }

    void Update()
    {
        if (isActive)
        {
            timer += Time.deltaTime;

            if (timer > timeToTrap && !isSent)
            {
                // isSent stays true, so the screen is shown only once even if the bear lingers.
                // With time frozen, the timer also stops growing.
                isSent = true;
                ovrObj.SetActiveRecursively(true);
                ovr.DisplayScreen("Stuck");
                Time.timeScale = 0f;
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.transform.tag == "Bear")
        {
            isActive = true;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.transform.tag == "Bear")
        {
            isActive = false;
            timer = 0f;
        }
    }
}
