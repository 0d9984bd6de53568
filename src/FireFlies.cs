/*
 * Moves a firefly along a wandering path around its start position. The speed, phase offsets and
 * secondary frequencies are picked at random once in Awake. Update recomputes the position from
 * scratch every frame as the sum of two sines per axis, so the firefly never strays more than 2
 * units from its origin on either axis.
 */
using UnityEngine;

public class FireFlies : MonoBehaviour
{
    Vector3 origin;
    Vector3 originScale;

    float speed;

    float driftX;
    float driftY;
    float frequencyX;
    float frequencyY;
    float xOff;
    float yOff;

    void Awake()
    {
        origin = transform.position;

        originScale = transform.localScale;
        originScale.x += Random.Range(-0.1f, 0.1f);
        originScale.z += Random.Range(-0.1f, 0.1f);
        
        float rot = Random.Range(0, 360);
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, rot);

        transform.localScale = originScale;
        
        driftX = Random.Range(-1f, 1f);
        driftY = Random.Range(-1f, 1f);
        frequencyX = Random.Range(-1f, 1f);
        frequencyY = Random.Range(-1f, 1f);
        xOff = Random.Range(-2f, 2f);
        yOff = Random.Range(-2f, 2f);

        // The integer Random.Range excludes its maximum, so _moveDir is 0 or 1. That picks a
        // positive or a negative speed with a magnitude between 1 and 2.
        int _moveDir = Random.Range(0, 2);

        if (_moveDir == 0)
        {
            speed = Random.Range(1f, 2f);
        }

        if (_moveDir == 1)
        {
            speed = Random.Range(-1f, -2f);
        }
        
    }

    void Update()
    {
        float _Xtime = Time.time + xOff;
        float _Ytime = Time.time + yOff;

        driftX = Mathf.Sin(_Xtime * speed);
        driftY = Mathf.Sin(_Ytime * speed);

        driftX += Mathf.Sin(_Xtime * frequencyX * speed);
        driftY += Mathf.Sin(_Ytime * frequencyY * speed);

        Vector3 newPos = new Vector3(origin.x + driftX, origin.y + driftY, origin.z);

        transform.position = newPos;
    }

}
