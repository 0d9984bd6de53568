/*
 * Positions the object at viewport point (x, y) on Awake, setting world z directly to z.
 */
using UnityEngine;



public class ScreenPosition : MonoBehaviour 
{
	 public float x;
	 public float y;
	 public float z;

    void Awake()
    {
    	Vector3 screenXY = Camera.main.ViewportToWorldPoint(new Vector3(x, y , z));
    	screenXY.z = z;
		transform.position = screenXY;
    }
}
