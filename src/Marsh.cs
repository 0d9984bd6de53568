using UnityEngine;

/// <summary>
/// A marshmallow block that locks onto terrain, sticks or other marshmallows once dropped.
/// </summary>
public class Marsh : MonoBehaviour {
	public bool dropped = false;
	private bool selfPlaced = false;

	void Update () {
		//Apply gravity to the object
		if(rigidbody.velocity.y < -20 && !rigidbody.isKinematic)
		{
			//Slow its descent to 20
			rigidbody.velocity = new Vector3(0,-20,0);
		}
	}
	
	private void RoundLoc(){
		//Round location to the nearest 4
		Vector3 newLocation = transform.position;
		newLocation.x = 4 * Mathf.Round(newLocation.x/ 4);
		newLocation.y = 4 * Mathf.Round(newLocation.y/ 4);
		transform.position = newLocation;
	}
	
	
	void OnCollisionEnter(Collision obj){
		//Replenish the marsh
		if(obj.transform.tag == "Bear" && !selfPlaced){
			gameObject.SetActiveRecursively(false);
			GameObject.Find("Marsh Mallow Button").GetComponent<HUDControl>().Replenish();
		}
		
		if(obj.transform.tag == "Terrain" || obj.transform.tag == "ENT_Stick" || obj.transform.tag == "ENT_Marsh" ){
			if(dropped){
				//Lock it into place
				selfPlaced = true;
				BoxCollider box = (BoxCollider)transform.collider;
				// Deep collider on z, centred 4 back, reaches objects off the play plane.
				box.size = new Vector3(box.size.x,box.size.y,10f);
				box.center = new Vector3(0,0,4);
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
				RoundLoc();
			}
		}
	}//End OnCollision
	
}//End
