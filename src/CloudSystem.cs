/*
 * Scatters each child cloud at a random x between the camera markers and a random height within a
 * 30-unit band starting 5 below the top marker. Each is rescaled by 0.7–1.3 and handed to Scroll
 * to drift at up to 4 units per second in either direction.
 */
using UnityEngine;

public class CloudSystem : MonoBehaviour
{
    private Vector3 camTop;
    private Vector3 camBottom;

    void Awake()
    {
        camTop = GameObject.Find("CAMERA_Top_Right").transform.position;
        camBottom = GameObject.Find("CAMERA_Bottom_Left").transform.position;

        float _maxTop = (camTop.y - 5);
        float _maxBottom = _maxTop - 30;

        foreach( Transform _cloud in transform)
        {
            _cloud.position = new Vector3(Random.Range(camBottom.x, camTop.x), Random.Range(_maxTop, _maxBottom), Random.Range(10, 20));
            _cloud.localScale *= Random.Range(0.7f, 1.3f);
            _cloud.GetComponent<Scroll>().MovementProperties(camBottom.x, camTop.x, Random.Range(-4f,4f));
        }
    }
}
