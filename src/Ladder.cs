/*
 * Once placed and touching Terrain or ENT_Marsh, a ladder becomes a kinematic, grid-snapped block,
 * probes for open space beside its top and turns on the triggers of base1 and base2. A placed
 * ladder touched by the Bear is removed and its button replenished.
 */
using UnityEngine;

public class Ladder : MonoBehaviour {
	
	private Vector3 newLoc;
	private Vector3 originalLoc;
	public bool placed = false;
	//ASSIGN
	public GameObject base1;
	public GameObject base2;
	
	public void CheckClearence(){
		Vector3 newLocBot = transform.position;
		newLocBot.y += 8;
		newLocBot.z = 0;
		Vector3 newLocBot2 = transform.position;
		newLocBot2.y += 12;
		newLocBot2.z = 0;
		RaycastHit hit;
		//LEFT
		if(!Physics.Raycast(newLocBot, Vector3.left, out hit, 4f)){
			
			if(!Physics.Raycast(newLocBot2, Vector3.left, out hit, 4f)){
				base1.GetComponent<LadderTriggers>().left = true;
				base2.GetComponent<LadderTriggers>().left = true;
			}
		}
		//RIGHT
		if(!Physics.Raycast(newLocBot, Vector3.right, out hit, 4f)){
			
			if(!Physics.Raycast(newLocBot2, Vector3.right, out hit, 4f)){
				base1.GetComponent<LadderTriggers>().right = true;
				base2.GetComponent<LadderTriggers>().right = true;
			}
		}
		//Lastly reset the collider size
		BoxCollider box = (BoxCollider)transform.collider;
		box.size = new Vector3(1,1,1);
	}
	
	private void RoundLoc(){
		//Round location to the nearest 4
		Vector3 newLocation = transform.position;
		newLocation.x = 4 * Mathf.Round(newLocation.x/ 4);
		newLocation.y = 4 * Mathf.Round(newLocation.y/ 4);
		transform.position = newLocation;
	}
	
	public void Lock(){
		transform.collider.enabled = false;
	}
	
	void OnCollisionEnter(Collision collider){
		if(collider.transform.tag == "Bear" && placed){
			transform.collider.enabled = false;
			gameObject.SetActiveRecursively(false);
			GameObject.Find("Ladder Button").GetComponent<HUDControl>().Replenish();
		}
		if(collider.transform.tag == "Terrain" || collider.transform.tag == "ENT_Marsh" ){
			if(placed){
				rigidbody.isKinematic = true;
				rigidbody.useGravity = false;
				RoundLoc();
				CheckClearence();
				// Combined with the resize in CheckClearence, the final box is 1 by 1 by 1 with
				// its center 50 units along z.
				BoxCollider box = (BoxCollider)transform.collider;
				box.size = new Vector3(box.size.x,box.size.y,1f);
				box.center = new Vector3(0,0,50);
				transform.collider.enabled = true;
				//enable triggers
				base1.collider.enabled = true;
				base2.collider.enabled = true;
			}
		}
	}//End OnCollision
}//End
