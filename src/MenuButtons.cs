/*
 * Pins the back button near the camera's top-left corner and the optional key counter near its
 * top-right, both 1 unit below the top edge. It then loads the configured scene whenever Escape is
 * pressed.
 */
using UnityEngine;

public class MenuButtons : MonoBehaviour
{
    public string backButtonTarget;

    public GameObject backButton;
    public GameObject centralMenu;
    public GameObject KeyCounter;

    void Awake()
    {
        Vector3 _camTopRight = camera.ViewportToWorldPoint(new Vector3(1f,1f,0f));
        Vector3 _camBottomLeft = camera.ViewportToWorldPoint(new Vector3(0f,0f,0f));

        float _y = _camTopRight.y - 1;
        float _backx = _camBottomLeft.x + 1;
        float _keyx = _camTopRight.x - 1.5f;

        backButton.transform.position = new Vector3(_backx, _y, -9f);
        backButton.SetActiveRecursively(true);

        // KeyCounter may be left unset on screens that show no key counter; the back button is
        // always placed.
        if (KeyCounter != null)
        {
            KeyCounter.transform.position = new Vector3(_keyx, _y, -9f);
            KeyCounter.SetActiveRecursively(true);
        }
    }
    
    void Update ()
    {
	    if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(backButtonTarget);
        }
	}
}
