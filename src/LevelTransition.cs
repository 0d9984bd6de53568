using UnityEngine;

/// <summary>
/// Checks if loadTime has passed, if it has, load the next level
/// </summary>
public class LevelTransition : MonoBehaviour {
	
	private float timer;
	public float loadTime = 3f;
	private float newLoadTime;
	
	void Awake()
	{
		// The jitter also changes loadTime, so each run lands somewhere between 2.5 and 3.5
		// seconds by default.
		newLoadTime = loadTime += Random.Range(-.5f, .5f);
	}
	
	void Update () 
	{
		timer += Time.deltaTime;
		
		if (timer > newLoadTime)
		{
			// This runs every frame until the scene changes, and it needs a GameAnalytics object
			// in the scene.
			GameObject.Find("GameAnalytics").GetComponent<GameRunTime>().BeginTimer();
			
			Application.LoadLevel("PlayScene");
		}
	}
}
