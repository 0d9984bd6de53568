/*
 * Caps a falling cushion's downward speed at 20. Once it is flagged placed and touches terrain, it
 * freezes, moves to the Cushion layer and snaps to the 4-unit grid.
 */
using UnityEngine;

public class Cushion : MonoBehaviour
{
    public bool placed;

    void Update()
    {
        if (rigidbody.velocity.y < -20f)
        {
            // This replaces the whole velocity, so any horizontal motion is dropped together with
            // the excess fall speed.
            rigidbody.velocity = new Vector3(0, -20, 0);
        }
    }

    void RoundLoc()
    {
        Vector3 _pos = transform.position;

        // Rounds to the nearest multiple of 4. For example, (9.7, 6.1) becomes (8, 8) before the y
        // offset is applied.
        _pos.x = 4f * Mathf.Round(_pos.x / 4f);
        _pos.y = 4f * Mathf.Round(_pos.y / 4f);
        _pos.y -= 0.897839f;
        _pos.z = 0.5f;

        transform.position = _pos;
    }

    void OnCollisionEnter(Collision collider)
    {
        if (collider.transform.tag == "Terrain" && placed)
        {
            rigidbody.isKinematic = true;
            rigidbody.useGravity = false;

            gameObject.layer = LayerMask.NameToLayer("Cushion");

            RoundLoc();
            BoxCollider _bc = (BoxCollider)transform.collider;
            _bc.size = new Vector3(_bc.size.x, _bc.size.y, 1f);
            _bc.center = new Vector3(0f, 0f, 50f);
            transform.collider.enabled = true;
        }
    }
}
