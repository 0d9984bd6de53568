/*
 * Holds a hopper's L and R children inactive until Drop and caps its fall speed at 20. On its
 * first contact after Drop, it freezes in place if it hits Terrain, ENT_Stick or ENT_Marsh and is
 * retagged ENT_Hopper; any other contact deactivates it.
 */
using UnityEngine;

public class HopperMain : MonoBehaviour {

	private bool dropped = false;
	public GameObject L;
	public GameObject R;
	
	void Awake(){
		L.SetActiveRecursively(false);
		R.SetActiveRecursively(false);
	}
	
	void FixedUpdate () {
		//Apply gravity to the object
		if(rigidbody.velocity.y < -20)
		{
			//Slow its descent to 20
			rigidbody.velocity = new Vector3(0,-20,0);
		}
	}//Fixed
	
	public void Drop(){
		transform.collider.isTrigger = false;
		dropped = true;
		L.SetActiveRecursively(true);
		R.SetActiveRecursively(true);
	}
	
	void OnCollisionEnter(Collision collider){
		if(dropped){
			if(collider.transform.tag == "Terrain" || collider.transform.tag == "ENT_Stick" || collider.transform.tag == "ENT_Marsh"){
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
				// The cast requires a BoxCollider on this object.
				BoxCollider box = (BoxCollider)transform.collider;
				box.size = new Vector3(box.size.x,box.size.y,1f);
				box.center = new Vector3(0,0,4);
				transform.tag = "ENT_Hopper";
			}else{
				gameObject.SetActiveRecursively(false);
			}
		}
	}
}
