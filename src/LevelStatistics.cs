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
}
