/*
 * Drives a placeable item from drag to drop. While the mouse button is held or a touch is down,
 * the item follows a raycast hit, snapped to a 4-unit grid, and trigger contacts tint it red. On
 * release it drops to z 0 and is deactivated if it still overlaps something. Otherwise it runs the
 * placement step for its type, lowers that type's count on the level manager and refreshes
 * HUDNumber. Release also plays the clip, lets the camera move again and disables the script two
 * seconds later; until then, falling below the camera's lower edge deactivates the item and
 * replenishes its button.
 */
using UnityEngine;

public class GameEntity : MonoBehaviour {
	public HUDControl HUDNumber;

	//Other Script Variables
	private bool done = false;
	/// <summary>
	/// World y five units under the CAMERA_Bottom_Left object; anything below it counts as lost.
	/// </summary>
	private float bottomArea;
	/// <summary>
	/// Set by the trigger callbacks while not yet placed, and read on release to refuse the
	/// placement.
	/// </summary>
	private bool colliding = false;

	//Editor Setting
	public types type;
	private GameLevelManager gameManager;
	private AudioSource audioSrc;
	public AudioClip placeSound;
	
	public enum types
	{
		Default_Blank,
		Balloon,
		Hopper,
		Stick,
		Trampoline,
		Marsh,
		Ladder
	}
	
	void Awake () 
	{
		audioSrc = GetComponent<AudioSource>();
		if(audioSrc != null && placeSound != null){
			audioSrc.clip = placeSound;
		}
		// Both lookups need scene objects with these exact names; Find returns null otherwise and
		// the chained call throws.
		bottomArea = GameObject.Find("CAMERA_Bottom_Left").transform.position.y - 5f;
		gameManager = GameObject.Find("_GAME_LEVEL_MANAGER").GetComponent<GameLevelManager>();
	}
	
	void Update () 
	{
		if(done && renderer.material.color == Color.red){
			Destroy(gameObject);
		}
		if(!done){
			if (Input.GetMouseButton(0) || Input.touchCount > 0) 
			{
				// Mouse input wins over touch when both are present.
				Ray ray = Input.GetMouseButton(0) ? Camera.main.ScreenPointToRay(Input.mousePosition) : Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
      			RaycastHit hit;
				// Only hits within 15 units move the item; otherwise it keeps its last position.
				if (Physics.Raycast(ray, out hit, 15)){
					Vector3 place = hit.point;
					// Example: for most types a hit at y 0 gives 5, rounded to 4; a Balloon gives
					// 7, rounded to 8, then minus 2 below, ending at 6.
					place.y += (type == types.Balloon) ? 7:5;
					place.z = -1;
					//Rounds the Values to the nearest 4
					if(type == types.Stick){
						place.x = RoundStick(place.x,'x');
						place.y = RoundStick(place.y,'y');
					}else{
						place.x = Round(place.x);
						place.y = Round(place.y);
					}
					
					if(type == types.Balloon){
						place.y -= 2f;
					}
					transform.position = place;
				}
				// Zeroing velocity each frame stops a non-kinematic body from falling while it is
				// being dragged.
				if(rigidbody != null){
					if(!rigidbody.isKinematic){
						rigidbody.velocity = Vector3.zero;
					}
				}
			}else{
				//Apply Gravity after Placed
				if(rigidbody != null){
					if(!rigidbody.isKinematic){
						rigidbody.velocity = Vector3.down * 10;
					}
				}
				//If the Player placed it is the Terrain
				transform.position = new Vector3(transform.position.x, transform.position.y,0);
				//If its colliding with another object don't place it
				if(colliding){
					// An overlapping drop is discarded without lowering any count, yet done is
					// still set below.
					gameObject.SetActiveRecursively(false);
				}else{
					//Place the entity based on type
					switch(type){
						case types.Balloon:
							Balloon balloon = gameObject.GetComponent<Balloon>();
							balloon.Place();
							transform.tag = "ENT_Balloon";
							gameManager.balloonQuantity--;
							collider.isTrigger = false;
							break;
						case types.Hopper:
							gameManager.hopperQuantity--;
							HopperMain hopper = gameObject.GetComponent<HopperMain>();
							hopper.Drop();
							break;
						case types.Ladder:
							transform.tag = "ENT_Ladder";
							gameManager.ladderQuantity--;
							Ladder ladder = gameObject.GetComponent<Ladder>();
							gameObject.collider.isTrigger = false;
							ladder.placed = true;
							Vector3 finalPosition = transform.position;
							finalPosition.z = 1f;
							transform.position = finalPosition;
							break;
						case types.Marsh:
							gameObject.GetComponent<Marsh>().dropped = true;
							transform.tag = "ENT_Marsh";
							gameManager.marshMallowQuantity--;
							transform.collider.isTrigger = false;
							break;
						case types.Stick:
							gameObject.GetComponent<stick>().Place();
							transform.collider.isTrigger = false;
							gameManager.stickQuantity--;
							break;
						case types.Trampoline:
							gameManager.CushionQuantity--;
							gameObject.GetComponent<Cushion>().placed = true;
							gameObject.collider.isTrigger = false;
							break;
					}
					HUDNumber.UpdateInt();
				}
				done = true;
				gameManager.EntityButtonCheck();
				//Play the sound if theres one
				if(audioSrc != null){
					audioSrc.Play ();
				}

				CameraMovement cameraMove = Camera.main.GetComponent<CameraMovement>();
				cameraMove.canMove = true;
				// Because Update stops once EndScript disables the component, the below-area check
				// runs only for about two seconds after release.
				Invoke("EndScript",2f);
			}//Colliding
		}//Done
		//If the entity falls below the game area, delete and replenish
		if(transform.position.y < bottomArea){
			gameObject.SetActiveRecursively(false);
			//Replenish based on type
			switch(type){
				case types.Balloon:
					GameObject.Find("Balloon Button").GetComponent<HUDControl>().Replenish();
					break;
				case types.Hopper:
					GameObject.Find("Hopper Button").GetComponent<HUDControl>().Replenish();
					break;
				case types.Ladder:
					GameObject.Find("Ladder Button").GetComponent<HUDControl>().Replenish();
					break;
				case types.Marsh:
					GameObject.Find("Marsh Mallow Button").GetComponent<HUDControl>().Replenish();
					break;
				case types.Stick:
					GameObject.Find("Stick Button").GetComponent<HUDControl>().Replenish();
					break;
				case types.Trampoline:
					GameObject.Find("Trampo Button").GetComponent<HUDControl>().Replenish();
					break;
			}
		}
	}//Update
	
	void FixedUpdate(){
		if(!colliding){
			transform.renderer.material.color = Color.white;
		}
	}//Fixed
	
	void OnTriggerEnter(Collider collider){
		if(!done){
			transform.renderer.material.color = Color.red;
			colliding = true;
		}
	}
	
	void OnTriggerStay(Collider collider){
		if(!done){
			transform.renderer.material.color = Color.red;
			colliding = true;
		}
	}
	
	void OnTriggerExit(Collider collider){
		if(!done){
			colliding = false;
		}
	}
	
	void EndScript(){
		enabled = false;
	}
	//=========================================
	//Rounding
	//=========================================
	//Rounds a number to the closest 0, 4, 8, etc.
	private float Round(float input)
	{
	    // Snaps to the nearest multiple of 4: 5.9 becomes 4 and 7 becomes 8.
	    return 4 * Mathf.Round(input/ 4);
	}
	//Rounds to the center of a tile, depending on what direction the stick is!
	private float RoundStick(float input, char axis)
	{
	    // Same snap plus 2 on x or 1 on y, so 7 gives 10 on x and 9 on y.
	    return 4 * Mathf.Round(input/ 4) + ((axis == 'x') ? 2:1);
	}
}
