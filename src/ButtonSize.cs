using UnityEngine;

public class ButtonSize : MonoBehaviour {
	public GameObject banner;
	Vector3 bannerLoc;
	Vector3 originalSize;
	float range = 20.0f;
	float zoomQuantity = 12.0f;
	Transform myTransform;
	float diff;
	
	// Use this for initialization
	void Awake () {
		myTransform = transform;
		originalSize = myTransform.localScale;
		// Scale gained per unit closer to the centre: 12 / 20 = 0.6.
		diff = zoomQuantity / range;
		
		
		
		if(banner != null)
		{
			bannerLoc = banner.transform.position;
		}
	}
	
	// Update is called once per frame
	void Update () {
		var x = Mathf.Abs (myTransform.position.x);
		
		Vector3 zoomVec = originalSize;
		
		if( x < range ) {
			
			// A button at x = 5 is 15 units inside the range and grows by 15 * 0.6 = 9 in x and y.
			x = Mathf.Abs(x - range); // get the size of the scaling base on the distance
			zoomVec.x += x * diff;
			zoomVec.y += x * diff;
		
			myTransform.localScale = zoomVec; // scale up the buttons based on distnace percentage
		}
		else
			myTransform.localScale = originalSize;
		
		Vector3 lift = bannerLoc;
		// The banner rises with the button's height; with unscaled y 1 at the edge it sits 20
		// units below its start.
		lift.y += zoomVec.y*2 - 22;
		
		if(banner!=null)
		banner.transform.position = lift;
	}
}
