using UnityEngine;

/// <summary>
/// Keeps its object across scene loads.
/// </summary>
public class NoDelete : MonoBehaviour {
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
