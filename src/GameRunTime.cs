using UnityEngine;

/// <summary>
/// Times this run of the game and keeps its length in whole seconds in "Game_RunTime".
/// </summary>
public class GameRunTime : MonoBehaviour {
	
	private float startTime;
	private bool timing;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void BeginTimer()
	{
		if (!timing)
		{
			startTime = Time.time;
			timing = true;
		}
	}
	
	void Update()
	{
		if (timing)
		{
			PlayerPrefs.SetInt("Game_RunTime", (int)(Time.time - startTime));
		}
	}
}
