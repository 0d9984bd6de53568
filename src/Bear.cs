/*
 * Drives one bear as a state machine of walking, falling, ballooning, hopping and climbing. It
 * moves the bear by writing transform positions each frame and switches the rigidbody between
 * physics and kinematic control. Update probes below and ahead with raycasts to decide when to
 * stop, turn and fall. The collision and trigger callbacks count contacts with balloons, ladders
 * and hoppers, and change state once two contacts build up. SetGraphic follows the state changes,
 * because it shows the matching sprite child and sets the collider's trigger flag and the flags
 * justFell and climbTime.
 */
using UnityEngine;

public class Bear : MonoBehaviour {


	private float climbTime;
	private int hopperCount;
	/// <summary>
	/// Jump resets this to zero on its third call, so a hopper gives two hops before walking
	/// resumes.
	/// </summary>
	private int hopCount;
	public int balloonCount;
	public int ladderCount;
	/// <summary>
	/// The climbing phase: 1 rises up the ladder, 2 walks off the top and 0 is idle.
	/// </summary>
	private int ladderState;
	/// <summary>
	/// Signed during phase 2, so walking left counts it down.
	/// </summary>
	private float ladderDist;

	/// <summary>
	/// Captured in Awake; negating its x mirrors the bear when it walks left.
	/// </summary>
	private Vector3 bearScale;
	private Vector3 newBearScale;
	private int newSpeed;


	private float balloonClimbTime=6.7f;
	public int speed = 5;
	public int balloonClimbSpeed = 5;
	
	public Bear.directions direction;
	
	/// <summary>
	/// When false, the bear stays in the walking state but skips its horizontal step.
	/// </summary>
	private bool walk = true;
	
	private bool balloonDelaying;
	private float balloonDelay;
	
	private bool bounceDelaying;
	private float bounceDelay;
	
	/// <summary>
	/// When set, the first falling frame nudges the bear one unit forward.
	/// </summary>
	private bool cushionFall;
	/// <summary>
	/// Suppresses the turn at a close obstacle for one frame when a trampoline lies ahead.
	/// </summary>
	private bool keepWalking;
	
	private bool justFell;
	/// <summary>
	/// Set by a bounce, so the next walking frame starts from zero velocity.
	/// </summary>
	private bool justhopped;
	
	//MOVEMENT:
	public bool movement;
	
	private Bear.states state;
	
	//GRAPHICS:
	public GameObject G_walking;
	public GameObject G_balloon;
	public GameObject G_hopping;
	public GameObject G_falling;
	public GameObject G_climbing;
	
	private GameLevelManager gameManager;
	
	//WALK CONTROL:
	private Vector3 leftPoint;
	private Vector3 rightPoint;
	
	
	private AudioSource audioSrc;
	
	public AudioClip groan;
	
	
	private float lowestpoint;
	
	
	private Transform myTransform;
	// Use this for initialization
	void Awake () 
	{
		audioSrc = gameObject.GetComponent<AudioSource>();
		
		SetGraphic();
		
		// True means travel to the right; every step and every probe reads this flag.
		if (direction == Bear.directions.left_to_right)
		{
			movement = true;
		}
		else
		{
			movement = false;
		}
		
		myTransform = transform;
		
		Vector3 newBearPos = myTransform.position;
		newBearPos.z = 0;
		myTransform.position = newBearPos;
		
		bearScale = myTransform.localScale;
	}
	
	// Update is called once per frame

	void Update () 
	{
		// RAYCASTS:======================================================================
			RaycastHit hit = new RaycastHit();
		
		//STATE BEHAVIOURS:===============================================================
		
		Vector3 movePos = myTransform.position;
	
		if (state == Bear.states.walking)
		{
			// move horizontal, refresh in air graphic
			if(justhopped)
				rigidbody.velocity = Vector3.zero;
			
			 Vector3 leftFoot = transform.position;
			 leftFoot.x -=2.0f;
			leftFoot.y-=2.4f;
			
			Vector3 rightFoot = transform.position;
			rightFoot.x+=2.0f;
			rightFoot.y-=2.4f;
			
			
				RaycastHit leftHit = new RaycastHit();
				RaycastHit rightHit = new RaycastHit();
			
			// The feet probes start 2 units to each side of the center and 2.4 units below it.
			// When both find ground more than 5 units down, the bear stops stepping instead of
			// walking off.
			if(Physics.Raycast(leftFoot, Vector3.down, out leftHit,50) && Physics.Raycast(rightFoot, Vector3.down, out rightHit,50))
			{
				if(leftHit.distance>5.0f && rightHit.distance>5.0f)
					walk=false;
				
				else
				{
					walk=true;
					state = Bear.states.walking;
					SetGraphic();
				}
			}
			
			
			// stepping sides:
			
			if (!Physics.Raycast(myTransform.position, new Vector3(0,-1,0), out hit, 12))
			{
				// Nothing lies within 12 units below the center, so the bear falls. The rest of
				// this frame still runs the walking code.
				state = Bear.states.falling;
				SetGraphic();
			}
			
			// Ground tagged Trap within 10 units below stops the step for this frame.
			if (Physics.Raycast(myTransform.position, new Vector3(0,-1,0), out hit, 10))
			{
				if (hit.collider.tag == "Trap")
					walk = false;
			}
			
			
			// Picks the signed speed and mirrors the scale. At speed 5, a bear moving left goes -5
			// units per second and is drawn flipped.
			if (movement)
			{
				newSpeed = speed;
				myTransform.localScale = bearScale;
			}
			else
			{
				newSpeed = -speed;
				
				newBearScale = bearScale;
				newBearScale.x = -bearScale.x;
				myTransform.localScale = newBearScale;
			}
			
			// The front probe starts 1.8 units ahead of the center and 2.4 units above it.
			leftPoint = myTransform.position;
			leftPoint.x -= 1.8f;
			leftPoint.y += 2.4f;
			
			rightPoint = myTransform.position;
			rightPoint.x += 1.8f;
			rightPoint.y += 2.4f;
			
			Vector3 startPoint = movement ? rightPoint : leftPoint;
			
			
			Ray floorRay = new Ray();
			floorRay.direction = Vector3.down;
			floorRay.origin = startPoint;
			
			if (Physics.Raycast(floorRay, out hit, 50))
			{
				if (hit.collider.tag == "ENT_Trampo")
				{
					keepWalking = true;
					cushionFall = true;
				}
				
				// The bear turns at a drop more than 14 units below the probe, which is 11.6 below
				// the center. It also turns at a surface within 4 units of the probe, meaning a
				// wall or a step above 1.6 below the center. It does not turn when a trampoline
				// lies ahead or it has just landed.
				if (hit.distance > 14 || (hit.distance < 4 && !keepWalking))
				{
					if (hit.transform.tag == "Terrain" || hit.transform.tag == "ENT_Marsh")
					{
						if (!justFell)
						{
							movement = !movement;
							audioSrc.clip = groan;
							audioSrc.Play();
						}
					}
				}
			}
			else
			{
				// If no surface lies ahead within 50 units, the bear also reverses, but without
				// the groan.
				movement = !movement;
			}
			
			
			if (walk == true)
			{
				// At speed 5 and 60 frames per second, this is about 0.083 units per frame.
				movePos.x += newSpeed * Time.deltaTime;
			}
			
			// These flags only last for one walking frame; justFell holds from the fall to the first
			// walking frame after landing.
			if (state == Bear.states.walking)
				justFell = false;
			justhopped = false;
			keepWalking = false;
		}
		
		if (state == Bear.states.ballooning)
		{
			ladderDist = 0;
			
			Ray rayUp = new Ray();
			rayUp.direction = Vector3.up;
			rayUp.origin = transform.position;
				
				bool up = true;
			
			// A ceiling within 8 units stops the rise but not the sideways drift.
			if (Physics.Raycast(rayUp , out hit, 50))
			{
				if (hit.distance < 8f)
				
					up = false;
			}
 
			// Physics is off for the ride, so the position written below is the only motion.
			rigidbody.isKinematic = true;
			rigidbody.useGravity = false;
			
			climbTime += Time.deltaTime;
			
			// For 6.7 s the bear drifts sideways. It rises 4 units per second only during the
			// first 1.1 s, so at most 4.4 units.
			if (climbTime < balloonClimbTime)
			{
				movePos.x += (movement ? balloonClimbSpeed : -balloonClimbSpeed) * Time.deltaTime;
				if (climbTime < 1.1f)
				{
					if (up)
					{
						movePos.y += 4 * Time.deltaTime;
					}
				}
				//do climb
			}
			else
			{
				// The ride is over and the bear is set to walking in mid-air. On the next frame
				// the walking probe switches it to falling if no ground lies within 12 units.
				rigidbody.isKinematic = false;
				rigidbody.useGravity = true;
				audioSrc.clip = groan;
				audioSrc.Play ();
				state = Bear.states.walking;
				SetGraphic();
			}
		}
		if (state == Bear.states.falling)
		{
			// This runs only once, because the flag is cleared at the end of this block.
			if (cushionFall)
			{
				movePos.x += movement ? 1 : -1;
				cushionFall = false;
			}
			// fall until one raycast arrives at floor
			
			 Vector3 leftFoot = transform.position;
			leftFoot.x-=2;
			leftFoot.y-=2.4f;
			
			Vector3 rightFoot = transform.position;
			rightFoot.x+=2;
			rightFoot.y-=2.4f;
			
			
				RaycastHit leftHit = new RaycastHit();
				RaycastHit rightHit = new RaycastHit();
						
			// Here a fall ends only on Terrain within 2 units below either foot.
			if(Physics.Raycast(leftFoot, Vector3.down, out leftHit,2) && leftHit.collider.tag=="Terrain")
			{
					walk=true;
					state = Bear.states.walking;
					SetGraphic();
			}
			
			if(Physics.Raycast(rightFoot, Vector3.down, out rightHit,2) && rightHit.collider.tag=="Terrain")
			{
					walk=true;
					state = Bear.states.walking;
					SetGraphic();
			}
			
			cushionFall = false;
		
		}
		if (state == Bear.states.hopping)
		{
			// Caps the hop's descent at 25 units per second and keeps the sideways velocity.
			if (rigidbody.velocity.y < -25)
			{
				
				
				rigidbody.velocity = new Vector3(rigidbody.velocity.x, -25, rigidbody.velocity.z);
			}
		}
		if (state == Bear.states.climbing)
		{
			int climbSpeed = 3;
			
			// The collider becomes a trigger and the rigidbody kinematic, so the bear passes
			// through the ladder.
			collider.isTrigger = true;
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
			
			
			movePos = transform.position;
			
			// Phase 1 rises 3 units per second until it covers 12 units, about 4 s. It then swaps
			// the sprite to walking without calling SetGraphic.
			if (ladderState == 1)
			{
				movePos.y += climbSpeed * Time.deltaTime;
				ladderDist += climbSpeed * Time.deltaTime;
				if (ladderDist > 12)
				{
					ladderState = 2;
					ladderDist = 0;
					G_walking.renderer.enabled= true;
					G_climbing.renderer.enabled = false;
				}
			}
			else if (ladderState == 2)
			{
				movePos = transform.position;
				
				// Phase 2 ends after 4 units in either direction.
				movePos.x += movement ? speed * Time.deltaTime : -speed * Time.deltaTime;
				ladderDist += movement ? speed * Time.deltaTime : -speed * Time.deltaTime;
				
				if (ladderDist > 4 || ladderDist < -4)
				{
					// The phase is done, so physics is restored and the counters cleared before
					// the bear walks again.
					ladderState = 0;
					ladderDist = 0;
					ladderCount = 0;
					
					collider.isTrigger = false;
					rigidbody.useGravity = true;
					rigidbody.isKinematic = false;
					
					state = Bear.states.walking;
					SetGraphic();
				}
			}
		}
		
		// States that leave movePos alone write back the position read at the top of Update.
		transform.position = movePos;

		// Debounce timers: the balloon one clears after 0.5 s and the bounce one after 0.2 s.
		if (balloonDelaying)
		{
			balloonDelay += Time.deltaTime;
			if (balloonDelay > 0.5)
			{
				balloonDelay = 0;
				balloonDelaying = false;
			}
		}

		if (bounceDelaying)
		{
			bounceDelay += Time.deltaTime;
			if (bounceDelay > 0.2f)
			{
				bounceDelay = 0;
				bounceDelaying = false;
			}
		}
	}
	
	
	/// <summary>
	/// Caps the fall at 20 units per second and drops the sideways velocity at the same moment.
	/// </summary>
	void FixedUpdate()
	{
		if (state == Bear.states.falling)
		{
			
			if (rigidbody.velocity.y < -20)
			{
				rigidbody.velocity = new Vector3(0,-20,0);
			}
		}
	}
	
	void OnCollisionEnter(Collision collider)
	{
		// Terrain, ENT_Marsh and ENT_Stick share the same bounce logic. The other tags change
		// nothing, though SetGraphic still runs after the switch.
		switch (collider.transform.tag)
		{
			case "Terrain":
				{
					// A hopping bear that lands hops again through Jump. Any other landing outside
					// the debounce window switches to walking.
					if (state == Bear.states.hopping && !bounceDelaying)
					{
						
						bounceDelaying = true;
						
						
						rigidbody.velocity = Vector3.zero;
						justhopped = true;
						if (hopCount < 3)
						{
							
							Jump(); 
						}
						else
						{
							
							state = Bear.states.walking;
							hopCount = 0;
						}
						
					}
					else if (!bounceDelaying)
					{
						
						state = Bear.states.walking;
						
					}
					
					break;
				}
			case "ENT_Balloon":
				{
					break;
				}
			case "ENT_Hopper":
				{
				break;
				}
			case "ENT_Ladder":
				{
					break;
				}
			case "ENT_Trampo":
				{
				break;
				}
			case "ENT_Marsh":
				if (state == Bear.states.hopping && !bounceDelaying)
				{
					
					bounceDelaying = true;
					
					
					rigidbody.velocity = Vector3.zero;
					justhopped = true;
					if (hopCount < 3)
					{
						
						Jump(); 
					}
					else
					{
						
						state = Bear.states.walking;
						hopCount = 0;
					}
					
				}
				else if (!bounceDelaying)
				{
					
					state = Bear.states.walking;
					
				}
				break;
			case "ENT_Stick":
				if (state == Bear.states.hopping && !bounceDelaying)
				{
					bounceDelaying = true;
					
					
					rigidbody.velocity = Vector3.zero;
					justhopped = true;
					
					if (hopCount < 3)
					{
						
						Jump(); 
					}
					else
					{
						
						state = Bear.states.walking;
						hopCount = 0;
					}
				}
				else if (!bounceDelaying)
				{
					state = Bear.states.walking;
				}
				break;
		}
		SetGraphic();
	}
	
	void OnTriggerEnter(Collider collider)
	{
		switch (collider.transform.tag)
		{
			case "ENT_Ladder":
			{
				// Only a walking bear can start a ladder. A contact counts only when the trigger's
				// side flag matches the direction of travel.
				if (state == Bear.states.walking)
				{
					collider.gameObject.transform.parent.GetComponent<Ladder>().Lock();
					
					if (movement)
					{
						if (collider.GetComponent<LadderTriggers>().right)
						{
							LadderClimb(true);
						}
					}
					else
					{
						if (!movement)
						{
							if (collider.GetComponent<LadderTriggers>().left)
							{
								LadderClimb(true);
							}
						}
					}
				}
					
					break;
				}
			case "ENT_Balloon":
				{
					// The trigger's mainBalloon is the object hidden when the ride starts.
					if(state != Bear.states.climbing)
					{
						BallonTouch(true,collider.GetComponent<BalloonTrigger>().mainBalloon);
					}
					break;
				}
		case "ENT_Marsh":
			// While ballooning, touching marsh or terrain turns the bear around at most once per
			// 0.5 s.
			if (state == Bear.states.ballooning && !balloonDelaying)
			{
				balloonDelaying = true;
			
				movement = !movement;
			}
			
			break;
			case "Terrain":
				if (state == Bear.states.falling)
				{
					state = Bear.states.walking;
					SetGraphic();
				}
				if (state == Bear.states.ballooning && !balloonDelaying)
				{
					balloonDelaying = true;
					movement = !movement;
				}
				break;
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		switch (collider.transform.tag)
		{
			case "ENT_Ladder":
				{
					LadderClimb(false);
					break;
				}
			case "ENT_Balloon":
				{
					BallonTouch(false,null);
					break;
				}
		}
	}
	
	/// <summary>
	/// Keeps the count between 0 and 2. Two counted enters without an exit between them start
	/// climbing phase 1 and reset the count.
	/// </summary>
	private void LadderClimb(bool trigger)
	{
		if (trigger)
		{
			ladderCount++;
		}
		else
		{
			ladderCount --;
		}
		
		ladderCount = Mathf.Clamp(ladderCount, 0, 2);
		
		if (ladderCount == 2)
		{
			ladderState = 1;
			
			ladderCount = 0;
			state = Bear.states.climbing;
			
			SetGraphic();
			
		}
	}
	/// <summary>
	/// The count is not clamped. At two, the bear is lifted 0.1 units, the balloon from the second
	/// enter is deactivated and the ride starts.
	/// </summary>
	private void BallonTouch(bool trigger, GameObject theBalloon)
	{
		if (trigger)
		{
			balloonCount ++;
		}
		else
		{
			balloonCount --;
		}
		
		if (balloonCount == 2)
		{
			balloonCount = 0;
			transform.position = new Vector3(
				transform.position.x, 
				transform.position.y + 0.1f,
				transform.position.z);
			
			theBalloon.SetActiveRecursively(false);
			state = Bear.states.ballooning;
			SetGraphic();
		}
	}
	
//==============================================================================METHODS:
	
	public bool GetMovement()
	{
		return movement;
	}
	
	
	//SET GRAPHIC:
	private void SetGraphic()
	{
		// Shows one sprite child per state. Walking and falling make the collider solid,
		// ballooning makes it a trigger, and hopping and climbing leave the flag as it was.
		switch(state)
		{
			case states.walking:
			
				G_walking.renderer.enabled = true;
			
				collider.isTrigger = false;
				
				G_balloon.renderer.enabled = false;
				G_hopping.renderer.enabled = false;
				G_falling.renderer.enabled = false;
				G_climbing.renderer.enabled = false;
			
				break;
			
			case states.ballooning:
			
				collider.isTrigger = true;
			
				G_balloon.renderer.enabled = true;
				// Restarts the ride timer each time ballooning begins.
				climbTime = 0;
				
				G_walking.renderer.enabled = false;
				G_hopping.renderer.enabled = false;
				G_falling.renderer.enabled = false;
				G_climbing.renderer.enabled = false;
				break;
			
			case states.hopping:
			
				G_hopping.renderer.enabled = true;
				
				G_walking.renderer.enabled = false;
				G_balloon.renderer.enabled = false;
				G_falling.renderer.enabled = false;
				G_climbing.renderer.enabled = false;
				break;
			
			case states.falling:
			
				// The first walking frame after landing skips the turn checks.
				justFell = true;
			
				collider.isTrigger = false;
			
				// Restarts the falling animation, which holds its last frame.
				G_falling.GetComponent<Tile>().ResetFrames();
			
			
				G_falling.renderer.enabled = true;
				
				G_hopping.renderer.enabled = false;
				G_walking.renderer.enabled = false;
				G_balloon.renderer.enabled = false;
				G_climbing.renderer.enabled = false;
				break;
			case states.climbing:
			
				G_climbing.renderer.enabled = true;
			
				G_falling.renderer.enabled = false;
				G_hopping.renderer.enabled= false;
				G_walking.renderer.enabled = false;
				G_balloon.renderer.enabled = false;
				break;
		}
	}
	
	/// <summary>
	/// The first two calls launch the bear at 12.4 sideways and 31 up, which is (±0.8, 2, 0) ×
	/// 15.5. The third call resets the count and returns to walking.
	/// </summary>
	private void Jump()
	{
		hopCount ++;
		if (hopCount < 3)
		{
			rigidbody.velocity = Vector3.zero;
			
			Vector3 dir = new Vector3();
			if (movement)
			{
				dir = new Vector3(0.8f,2,0);
			}
			else
			{
				dir = new Vector3(-0.8f,2,0);
			}
			
			
			rigidbody.velocity = dir * 15.5f;
			
			
			state = Bear.states.hopping;
		}
		else
		{
			hopCount = 0;
			state = Bear.states.walking;
		}
		SetGraphic();
	}
	
	
	/// <summary>
	/// The second net contact destroys the hopper and launches the first hop.
	/// </summary>
	public void HopperTouch(bool touch, GameObject targetHop)
	{
		if (touch)
		{
			hopperCount ++;
		}
		else
		{
			hopperCount --;
		}
		
		if (hopperCount == 2)
		{
			Destroy(targetHop);
			
			hopperCount = 0;
			
			Jump();
		}
	}
	
	
	public enum directions
	{
		left_to_right, right_to_left
	}
	
	private enum states
	{
		walking, falling, ballooning, hopping, climbing
	}
}
