using UnityEngine;

/// <summary>
/// Launches the bear diagonally when it touches the hopper and tells the bear when it enters or
/// leaves the hopper zone.
/// </summary>
public class HopperTrigger : MonoBehaviour {
	
	public bool jumping = false;
	private Vector3 jumpDir; 

	void OnCollisionEnter(Collision collider){
		//Hits the Bear
		if(!jumping && collider.transform.tag == "Bear"){
			//Get the bears side
			Bear bear = collider.gameObject.GetComponent<Bear>();
			bool facingRight = bear.GetMovement();
			//Shoot the bear up in the approriate direction
			if(facingRight){
				// Direction (±1, 2) times 8 gives a launch of 8 sideways and 16 up.
				jumpDir = new Vector3(1,2,0);
			}else{
				jumpDir = new Vector3(-1,2,0);
			}
			//Apply the force
			bear.rigidbody.velocity = jumpDir * 8;//Speed multiplying
			// The jumping flag stops a second launch until terrain is touched again.
			jumping = true;
		}
		if(jumping && collider.transform.tag == "Terrain"){
			//Apply the force
			rigidbody.velocity = jumpDir * 8;//Speed multiplying
			jumping = false;
		}
	}//OnCollision
	
	void OnTriggerEnter(Collider collider){
		if(collider.tag == "Bear"){
			Bear bear = collider.GetComponent<Bear>();
			// Reports the parent hopper, not this trigger child, to the bear.
			bear.HopperTouch(true, transform.parent.gameObject);
		}
	}//OnTrigger
	
	void OnTriggerExit(Collider collider){
		if(collider.tag == "Bear"){
			Bear bear = collider.GetComponent<Bear>();
			bear.HopperTouch(false, transform.parent.gameObject);
		}
	}//OnTriggerExit
}
