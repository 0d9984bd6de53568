/*
 * A debug button that rewrites saved progress when it is clicked or touched. The green completeAll
 * variant gives every level three keys and marks all three purchase packs Purchased. The red
 * resetAll variant sets every level's keys to zero and the packs to Locked. Either variant then
 * reloads the current scene so that screens re-read the prefs.
 */
using UnityEngine;

public class ScoreAlteration : MonoBehaviour {

    public enum types { resetAll, completeAll };
    public types type;

    void Awake () {
        if (type == types.completeAll)
        {
            renderer.material.color = Color.green;
        }
        else
        {
            renderer.material.color = Color.red;
        }
	}
	
	void Update () {

        if (Input.GetMouseButton(0) || Input.touchCount > 0) {

            // The mouse takes priority over touch when both are active, and the ray reaches 15
            // units.
            Ray _ray = Input.GetMouseButton(0) ? Camera.main.ScreenPointToRay(Input.mousePosition) : Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            RaycastHit _rayHit;

            if (Physics.Raycast(_ray, out _rayHit, 15f))
            {
                // Only a hit on this object counts, so another collider in front of it blocks the
                // press.
                if (_rayHit.transform.gameObject == this.gameObject)
                {
                    if (type == types.completeAll)
                        CompleteAll();

                    if (type == types.resetAll)
                        ResetAll();
                }
            }
        }
	}

    void CompleteAll()
    {
        for (int _stage = 0; _stage <= 11; _stage++)
        {
            for (int _level = 1; _level <= 20; _level++)
            {
                string _levelName = "STG_" + _stage + "-LVL_" + _level;

                if (_stage == 0 && _level > 10)
                    continue;

                // This covers the same 230 level keys that the debug report reads. Only the key
                // counts change; the other per-level counters are left as they are.
                PlayerPrefs.SetInt(_levelName + "_KeyCount", 3);
            }
        }

        PlayerPrefs.SetString("PURCHASE_corn_and_veg", "Purchased");
        PlayerPrefs.SetString("PURCHASE_farm_and_hen", "Purchased");
        PlayerPrefs.SetString("PURCHASE_eskimo_and_north", "Purchased");

        Application.LoadLevel(Application.loadedLevelName);
    }

    void ResetAll()
    {
        for (int _stage = 0; _stage <= 11; _stage++)
        {
            for (int _level = 1; _level <= 20; _level++)
            {
                string _levelName = "STG_" + _stage + "-LVL_" + _level;

                if (_stage == 0 && _level > 10)
                    continue;

                // Each key is set to zero rather than deleted, so it stays present.
                PlayerPrefs.SetInt(_levelName + "_KeyCount", 0);
            }
        }

        PlayerPrefs.SetString("PURCHASE_corn_and_veg", "Locked");
        PlayerPrefs.SetString("PURCHASE_farm_and_hen", "Locked");
        PlayerPrefs.SetString("PURCHASE_eskimo_and_north", "Locked");

        Application.LoadLevel(Application.loadedLevelName);
    }
}
