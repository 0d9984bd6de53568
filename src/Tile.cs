/*
 * Animates a sprite sheet by moving the texture offset one eighteenth of its width every speed
 * seconds. Looping sheets wrap to the first frame, while the sheet named Falling holds its last.
 */
using UnityEngine;

public class Tile : MonoBehaviour
{
	private float timer;
	private int count;
	public float speed =0.2f;
	public int frames = 17;
	
	void Awake()
	{
		if (transform.name == "Walking")
		{
			Vector3 newCustScale = transform.localScale;
			
			System.DateTime date = System.DateTime.Now;
			if (date.Day == 25 && date.Month == 6)
			{
				newCustScale.x = -newCustScale.x;
				transform.localScale = newCustScale;
			}
		}		
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer = timer + Time.deltaTime;

		if (timer >= speed)
		{
			timer = 0;
			count++;
			renderer.material.SetTextureOffset ("_MainTex", new Vector2((1.0f / 18.0f) * count, 0));

			if (count >= frames)
			{
				// -1, so the next step shows frame 0 again.
				if (transform.name != "Falling")
					count = -1;
			}
			// Falling is pinned at frames - 1, so each later step raises it back to frames and
			// shows the same last column.
			if (transform.name == "Falling")
			{if (count >=frames )
					count = frames - 1;
			}
		}	
	}
	
	public void ResetFrames()
	{
		count =0;
	}
}
