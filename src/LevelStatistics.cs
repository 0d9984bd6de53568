using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Carries the chosen stage and level, and the keys collected in the level, across scene loads.
/// </summary>
public class LevelStatistics : MonoBehaviour {
	public int stageNum;
	public int levelNum;
	public int collectedKeys;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// Sets the stage and level from a level scene's name, such as STG_2-LVL_5, also when Next Level loaded it.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		Match scene = Regex.Match(Application.loadedLevelName, @"^STG_(\d+)-LVL_(\d+)$");
		if (scene.Success)
		{
			stageNum = int.Parse(scene.Groups[1].Value);
			levelNum = int.Parse(scene.Groups[2].Value);
		}
	}
}
