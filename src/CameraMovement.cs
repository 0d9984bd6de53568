/*
 * Pans the camera every physics step from touch drags on the backplate or from the arrow keys. It
 * then clamps the camera inside the rectangle spanned by two marker objects. A touch drag sets a
 * velocity that keeps coasting and decays once fingers lift, while the keys move the position
 * directly. The clamp runs last, so neither path can leave the view showing anything past the
 * markers.
 */
using UnityEngine; 
   
public class CameraMovement : MonoBehaviour { 
	private Vector3 newPos; 
	public bool canMove = true;

	private GameObject BL_Clamp; 
	private GameObject TR_Clamp; 
	private float MAX_top; 
	private float MAX_bottom; 
	private float MAX_left; 
	private float MAX_right; 
	private float camLength; 
	private float camHeight; 
	private bool tapped;
	private float t;
	private float touchMovX;
	private float touchMovY;
	private Transform myTransform; 

	// SETS MAX LIMITS FOR CAMERA TO MOVE 
	void Awake () { 
            // Viewport corners at a depth of 10 give the visible width and height in world units
            // at that distance. The clamp uses half of each, so the view's edge, not its centre,
            // stops at a marker.
            Vector3 s = camera.ViewportToWorldPoint(new Vector3(0f, 0f, 10f));
            Vector3 e = camera.ViewportToWorldPoint(new Vector3(1f, 1f, 10f));
            camLength = e.x - s.x;
            camHeight = e.y - s.y;
            BL_Clamp = GameObject.Find("CAMERA_Bottom_Left");
            TR_Clamp = GameObject.Find("CAMERA_Top_Right");
            MAX_top = TR_Clamp.transform.position.y;
            MAX_bottom = BL_Clamp.transform.position.y;
            MAX_left = BL_Clamp.transform.position.x;
            MAX_right = TR_Clamp.transform.position.x;
            myTransform = transform;
	} 

    void FixedUpdate()
    {
        //Touch Update

        if (Input.touchCount > 0 && canMove)
        {
            RaycastHit _rayHit;
            Ray _cameraRay = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

            // Only touches whose ray hits something tagged BackPlate within 10 units pan the
            // camera, so touches on other colliders do not drag it.
            if (Physics.Raycast(_cameraRay, out _rayHit, 10f))
            {
                if (_rayHit.collider.tag == "BackPlate")
                {
                    Touch _touch = Input.GetTouch(0);

                    if (_touch.deltaPosition.x != 0)
                    {
                        // The delta is inverted and scaled by 4, so the scene follows the finger.
                        // A zero delta keeps the previous value, which carries momentum through
                        // frames where the finger is still.
                        touchMovX = _touch.deltaPosition.x * -4f;
                    }

                    if (_touch.deltaPosition.y != 0)
                    {
                        touchMovY = _touch.deltaPosition.y * -4f;
                    }

                    transform.Translate(new Vector3(touchMovX, touchMovY, 0f) * Time.deltaTime);
                }
            }
        }
        
        if (Input.touchCount == 0)
        {
            if (touchMovX != 0)
            {
                // Each step keeps 90% of the speed. Starting from 40, it takes 57 steps to fall
                // under 0.1, where it snaps to zero.
                touchMovX *= 0.9f;
                if (touchMovX < .1f && touchMovX > -.1f)
                    touchMovX = 0f;
                transform.Translate(new Vector3(touchMovX, 0f, 0f) * Time.deltaTime);
            }
            
            if (touchMovY != 0)
            {
                touchMovY *= 0.9f;
                if (touchMovY < .1f && touchMovY > -.1f)
                    touchMovY = 0f;
                transform.Translate(new Vector3(0f, touchMovY, 0f) * Time.deltaTime);
            }
        }

        //Keyboard Update

        Vector3 _pos = transform.position;

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            // Holding either Shift raises the pan speed from 25 to 80 units per second.
            _pos.x -= (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ? 80 : 25) * Time.deltaTime;
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            _pos.x += (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ? 80 : 25) * Time.deltaTime;
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            _pos.y += (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ? 80 : 25) * Time.deltaTime;
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            _pos.y -= (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ? 80 : 25) * Time.deltaTime;
        }

        transform.position = _pos;

        //Update Boundaries
    	newPos = transform.position; 
    	// Limits the centre to the range from left + half width to right − half width. For
    	// example, markers at 0 and 100 with a 20-wide view allow x from 10 to 90.
    	newPos.x = Mathf.Clamp (newPos.x, (MAX_left + (camLength / 2)), (MAX_right - (camLength / 2))); 
    	newPos.y = Mathf.Clamp (newPos.y, (MAX_bottom + (camHeight / 2)), (MAX_top - (camHeight / 2))); 
    	myTransform.position = newPos; 
    }
}
