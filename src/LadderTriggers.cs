/*
 * Side flags that Ladder sets true when that side is clear.
 */
using UnityEngine;

public class LadderTriggers : MonoBehaviour {
	public bool left;
	public bool right;
}//End
