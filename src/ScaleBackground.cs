using UnityEngine;

/// <summary>
/// Automatically sets background size to fill screen
/// </summary>
public class ScaleBackground : MonoBehaviour 
{	
	void Start() 
	{
		// Viewport corners at depth 10 give the visible world size, so the quad must have a unit
		// size.
		var topView = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 10));
		var bottomView = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 10));
		var width = topView.x - bottomView.x;
		var height = topView.y - bottomView.y;

		transform.localScale = new Vector3(width, height, 0.1f);
	}
}
