using UnityEngine;

/// <summary>
/// This script creates the GameObject that is used with data gathering in game
/// </summary>
public class CreateLevelAnalytics : MonoBehaviour {
	
	public Transform levelAnalytic;
	
	/// <summary>
	/// Will make sure the LevelAnalytic is created when level starts.
	/// If the analytic already exists, nothing will be created.
	/// 	- check if current level analytic gameObject exists
	/// 		- if yes, do nothing, else continue
	/// 	- create and add analytic gameObject to scene
	/// </summary>
	void Start () 
	{
		// The analytic prefab has to be named after the scene plus "_Analytic", or a fresh copy
		// will be made on each Start.
		var existingAnalytic = GameObject.Find(Application.loadedLevelName + "_Analytic");
		if (existingAnalytic == null)
		{
			// Instantiate adds "(Clone)" to the copy's name, so the Find above only matches it if
			// the name is set somewhere else.
			Instantiate(this.levelAnalytic, Vector3.zero, Quaternion.identity);
		}
	}
}
