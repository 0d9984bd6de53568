using UnityEngine;

/// <summary>
/// This script toggles rendering of a game object and its children on or off
/// We use it for our levels because each level does different things, so we don't want to make these objects appear on the screen unless we need to
/// </summary>
public class Container : MonoBehaviour {
	
	public Transform[] allChildren;//This is a list of all the children of this game object
	
	void Awake() 
	{
		// The list includes this object's own Transform as well as the children found when Awake
		// runs.
		allChildren = GetComponentsInChildren<Transform>();

        foreach (Transform child in this.allChildren)
		{
			if (child.renderer != null)
			{
				child.renderer.enabled = false;//Hides the objects because we don't want them rendering right off the bat
			}
		}
	}

    /// <summary>
    /// Showing the loading screen also locks every level button, so no other level can be chosen
    /// while loading.
    /// </summary>
    public void BeginLoad()
	{
		foreach (Transform child in this.allChildren)
		{
			if (child.renderer != null)
			{
				child.renderer.enabled = true;//We call this function to show the objects if we're loading a level, so the player knows the game is loading....
			}
		}
		
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("BT_LevelButton");
		foreach (GameObject button in buttons)
		{
			LevelButton lvlBut = button.GetComponent<LevelButton>();
			if (lvlBut != null)
			{
				lvlBut.MakeLocked ();
			}
		}
	}
}
