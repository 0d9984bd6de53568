/*
 * Marks a menu button for the tap readers and holds the name of its level.
 */
using UnityEngine;

public class BasicButton : MonoBehaviour {

	public bool stageSelectBut;
	public string levelToLoad;
	
	
	void Awake()
	{
		tag = "BT_BasicButton";
	}
}
