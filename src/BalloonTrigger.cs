/*
 * Holds a link back to the balloon that this trigger flanks; Balloon.Place assigns it.
 */
using UnityEngine;

public class BalloonTrigger : MonoBehaviour {

    public GameObject mainBalloon;

}
