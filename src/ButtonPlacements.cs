/*
 * Places four link buttons near the top corners of the camera's visible area at Awake, then
 * activates three of them with their children.
 */
using UnityEngine;


public class ButtonPlacements : MonoBehaviour 
{

	void Awake ()
	{
		// These are the world positions of the viewport corners. When the view is centred on the
		// origin, -topRight.x is the left edge and -bottomLeft.y the top edge.
		Vector3 topRight = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));
		Vector3 bottomLeft = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
		Facebook.transform.position = new Vector3(-topRight.x + 2.5f, -bottomLeft.y - 2.5f, 1);
		Twitter.transform.position = new Vector3(-topRight.x + 7.5f, -bottomLeft.y - 2.5f, 1); 
		Site.transform.position = new Vector3(topRight.x - 2.5f, -bottomLeft.y - 2.5f, 1);
        Credits.transform.position = new Vector3(topRight.x - 7.5f, -bottomLeft.y - 2.5f, 1);
        
        Facebook.SetActiveRecursively(true);
        Twitter.SetActiveRecursively(true);
        Site.SetActiveRecursively(true);
    }
    
    public  GameObject Facebook;
    public  GameObject Twitter;
    public GameObject Site;
    public GameObject Credits;
}
