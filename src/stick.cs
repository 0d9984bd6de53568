/*
 * Place gives the stick's box collider a depth of 1 centered 8 units along z and enables it.
 */
using UnityEngine;

public class stick : MonoBehaviour {

	void Start () {
	
	}//End Start
	
	public void Place () {
		BoxCollider box = (BoxCollider)transform.collider;
		box.size = new Vector3(box.size.x,box.size.y,1f);
		box.center = new Vector3(0,0,8);
		transform.collider.enabled = true;
	}//End Place
	
	
}//End
