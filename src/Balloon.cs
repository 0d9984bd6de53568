/*
 * Turns a balloon into a floating obstacle once Place is called. It stores the placed position,
 * enables its own collider and the two side triggers, and points each side's BalloonTrigger back
 * at it. From then on it bobs around that spot, and it deactivates itself and all its children on
 * Bear contact.
 */
using UnityEngine;

public class Balloon : MonoBehaviour {
    Vector3 newLoc;
    Vector3 originalLoc;

    bool placed;

    float timer;

    public GameObject left;
    public GameObject right;

	public void Place () {
        // Update rebuilds the position from this anchor every frame, so the bobbing never
        // accumulates drift.
        originalLoc = transform.position;

        BoxCollider _bc = (BoxCollider)transform.collider;
        _bc.size = new Vector3(_bc.size.x, _bc.size.y, 1f);
        _bc.center = new Vector3(0f,0f,8f);
        transform.collider.enabled = true;

        left.collider.enabled = true;
        right.collider.enabled = true;

        left.collider.isTrigger = true;
        right.collider.isTrigger = true;
        right.GetComponent<BalloonTrigger>().mainBalloon = transform.gameObject;
        left.GetComponent<BalloonTrigger>().mainBalloon = transform.gameObject;
        placed = true;        
	}

    void Update()
    {
        if (placed)
        {
            timer += Time.deltaTime;

            newLoc = originalLoc;

            // The sine of timer × 5 swings y by ±0.5 units, with one full cycle about every 1.26
            // seconds (2π / 5).
            newLoc.y += Mathf.Sin(timer * 5) * .5f;
            newLoc.z = 0.1f;
            transform.position = newLoc;
        }
    }

    void OnCollisionEnter(Collision collider)
    {
        // The placed check keeps a balloon that has not been placed from disappearing on contact.
        if (collider.transform.tag == "Bear" && placed)
        {
            transform.collider.enabled = false;
            gameObject.SetActiveRecursively(false);
        }
    }
}
