using UnityEngine;

public class Graphics : MonoBehaviour {
	
	public GameObject grey;
	public GameObject colour;
	public float percentage;//the percentage of the button as a float

	// Update is called once per frame
	void Update () {
		// Clamped so the two parts never get a negative scale.
		percentage = Mathf.Clamp(percentage, 0.0f, 100.0f);
		

		Vector3 greyR = grey.transform.localScale;
		Vector3 colourR = colour.transform.localScale;

		// The two heights always sum to 1: at 30 percent grey is 0.3 and colour 0.7.
		greyR.y = percentage * 0.01f;
		colourR.y = 1.0f - percentage*0.01f;
		grey.transform.localScale = greyR;
		colour.transform.localScale = colourR;
	}
}
