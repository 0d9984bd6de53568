using UnityEngine;

/// <summary>
/// Scales a banner with a 1.78 (16:9) image ratio to fit the screen.
/// w/ Typical banners, you will find that they aren't 16:9, so this script doesn't work with them.
/// </summary>
public class ScaleBanner : MonoBehaviour 
{
	public bool flipVert;
	
    void Awake() 
	{
        // The starting scale sets the aspect ratio, so the prefab must be scaled to the image's
        // proportions.
        var imgRatio = this.transform.localScale.y / transform.localScale.x;
        var topView = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 10));
        var bottomView = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 10));
        var width = topView.x - bottomView.x;
        transform.localScale = new Vector3(width, width * imgRatio, 0.1f);
		
		if (flipVert)
		{
			// A 180 degree turn around Y mirrors the banner; with this rotation it is flipped
			// horizontally.
			this.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		}
    }
}
