using UnityEngine;

/// <summary>
/// This script make game objects look animated 
/// </summary>
public class Bounce : MonoBehaviour 
{
	private Vector3 orig;
	private int distance = 2;
	private int speed = 2;
	
	void Start () 
	{
		orig = transform.position;
	}
	
	void Update () 
	{
		// The object swings 2 units above and below its start, taking pi seconds per cycle.
		float y = Mathf.Sin(Time.time * speed) * distance;
		transform.position = new Vector3(orig.x, orig.y + y, orig.z);
	}
}
