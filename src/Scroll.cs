/*
 * Scrolls an object sideways at a fixed speed once MovementProperties starts it. When it passes
 * either bound, it wraps to the opposite one.
 */
using UnityEngine;

public class Scroll : MonoBehaviour
{
    float leftSpawn;
    float rightSpawn;
    float s;

    bool move;

    public void MovementProperties(float maxLeft, float maxRight, float speed)
    {
        s = speed;
        // The bounds are pushed out by half the x scale, so the object wraps only once it is past
        // the edge. For example, a span of 0–100 with a scale of 10 wraps at −5 and 105.
        leftSpawn = maxLeft - (transform.localScale.x/2);
        rightSpawn = maxRight + (transform.localScale.x/2);

        move = true;
    }

    void Update()
    {
        if (move)
        {
            Vector3 _move = transform.position;
            _move.x += s * Time.deltaTime;

            transform.position = _move;

            if (transform.position.x > rightSpawn)
                transform.position = new Vector3(leftSpawn, transform.position.y, transform.position.z);

            if (transform.position.x < leftSpawn)
                transform.position = new Vector3(rightSpawn, transform.position.y, transform.position.z);
        }
    }
}
