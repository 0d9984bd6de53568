using UnityEngine;

public class ScrollingButtons : MonoBehaviour {
	
	public GameObject Buttons; // container holding buttons - the object that gets translated in scene
	// mobile touch vars
	int speed = 4;
	float touchMovX = 0.0f;
	bool tappable;
	LevelStatistics ls;
	public GameObject left;
	public GameObject right;
	
	public float lerpTime;
	public bool lerping;
	public Vector3 lerpLoc;
	public Vector3 lerpTo;
	
	// Use this for initialization
	void Awake () {
		ls = GameObject.Find("LevelStats").GetComponent<LevelStatistics>();
		// Each stage sits 20 units apart; stage 3 starts the row at x = -60 so the last chosen
		// stage is centred.
		int startObjLoc = ls.stageNum * 20 * -1;
		Vector3 vec3trans = transform.position;
		vec3trans.x = startObjLoc;
		Buttons.transform.position = vec3trans;
		
				// Other platforms keep the default of 4.
				if(Application.platform == RuntimePlatform.Android)
					speed = 4;
				else if(Application.platform == RuntimePlatform.IPhonePlayer)
					speed = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(!Application.isEditor){
			if ( Input.touchCount > 0 ){ // check if there are any touches
				Touch a = Input.GetTouch(0); // get touch number 'a' => fingers
				// Remembers the last nonzero horizontal swipe so the row can keep gliding after
				// release.
				if( a.deltaPosition.x != 0 ) // keep last input on the x axis a
					touchMovX = a.deltaPosition.x * speed;
				// allow the use for the stagelevel to scroll through the stages on the axis (must be segmentized)
				if( Mathf.Abs(a.deltaPosition.x) > 5 ) // keeps ya mouse steady not mouse
				Buttons.transform.Translate(new Vector3(touchMovX, 0, 0) * Time.deltaTime);
			}
			// keep gliding after the finger is lifted
			if ( Input.touchCount == 0 && touchMovX != 0.0f ){
				// Decays by 5% per frame; 100 drops to about 0.6 after 100 frames, and below 0.1
				// it snaps to zero to end the glide.
				touchMovX = touchMovX * 0.95f;
				if( touchMovX < 0.1f && touchMovX > -0.1f)
					touchMovX = 0.0f;
				Buttons.transform.Translate(new Vector3(touchMovX, 0, 0) * Time.deltaTime);
			}
		}
		
		
		/// always need to be able to use the keyboard
		if(Application.isEditor){
			if( Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) ){
				Buttons.transform.position = new Vector3(Buttons.transform.position.x + 20*Time.deltaTime,Buttons.transform.position.y,Buttons.transform.position.z);
			}
			if( Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) ){
				Buttons.transform.position = new Vector3(Buttons.transform.position.x - 20*Time.deltaTime,Buttons.transform.position.y,Buttons.transform.position.z);
			}
		}
	}
	
	// triggers
	void FixedUpdate() {
		// Once the left end marker passes the screen centre, the glide stops and the row is pushed
		// back at a rate proportional to the overshoot.
		if(left.transform.position.x > 0) {
			touchMovX = 0;
			Vector3 thisAdjust = Buttons.transform.position;
			thisAdjust.x = thisAdjust.x - (Mathf.Abs(left.transform.position.x) * 2.85f * Time.deltaTime);
			Buttons.transform.position = thisAdjust;
		} 
		// Mirrors the left check for the right end marker.
		if(right.transform.position.x < 0) {
			touchMovX = 0;
			Vector3 thisAdjust = Buttons.transform.position;
			thisAdjust.x = thisAdjust.x + (Mathf.Abs(right.transform.position.x) * 2.85f * Time.deltaTime);
			Buttons.transform.position = thisAdjust;
		}
	}
}
