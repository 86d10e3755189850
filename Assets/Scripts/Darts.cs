/*
 * Drives a projectile forward each physics step along a stored direction and turns its collision
 * and trigger events into calls on the owning Powerup. Ground-layer contacts are dropped. A
 * wall-layer contact bends the heading by rotating the wall normal in the horizontal plane, and it
 * also pushes the body down. Any other contact or trigger is passed to the owner's enter or exit
 * handler along with this dart, but only while an owner is set and the component is enabled.
 */
using UnityEngine;

public class Darts : NodeMovement
{
    Powerup mOwner;
    public float _Speed = 50.0f;
    Vector3 mMoveDir = Vector3.zero;

    public Powerup pOwner
    {
        get { return mOwner; }
        set { mOwner = value; }
    }

    public Vector3 pMoveDir
    {
        get { return mMoveDir; }
        set { mMoveDir = value; }
    }

    void FixedUpdate()
    {
        // Moves by direction times speed per step. With a unit direction, the default speed of 50
        // and a 0.02 s physics step, that is 1 unit per step.
        rigidbody.MovePosition(rigidbody.position + mMoveDir * Time.deltaTime * _Speed);
    }

    public void OnCollisionEnter(Collision inCollision)
    {
        // Checked before the owner test, so floor contacts are dropped even for a dart with no
        // owner.
        if (inCollision.gameObject.layer == GameUtilities.mGroundMask)
        {
            return;
        }

        if (mOwner == null || enabled == false)
        {
            return;
        }

        if (inCollision.gameObject.layer == GameUtilities.mWallMask)
        {
            Vector3 normal = inCollision.contacts[0].normal;
            float dir = 1.0f;

            Collider wallCollider = inCollision.collider;
            float raycastDist = 20.0f;

            RaycastHit hit;
            Ray ray = new Ray(transform.position, transform.right);

            // Get the side of the wall by checking if the right vector of the dart 
            // hits the given collider.
            if (wallCollider.Raycast(ray, out hit, raycastDist))
            {
                // A hit along the dart's right vector within 20 units flips the sign of the
                // rotation angle, so the new heading turns the other way depending on which side
                // the wall lies.
                dir = -1;
            }

            // cos0 -sin0
            // sin0  cos0
            float cosA = Mathf.Cos(45 * dir);
            float sinA = Mathf.Sin(45 * dir);

            float xval = normal.x * cosA - normal.z * sinA;
            float zval = normal.x * sinA + normal.z * cosA;

            normal.x = xval;
            normal.z = zval;
            // The vertical part is cleared before normalizing, so the new heading stays flat.
            normal.y = 0;

            mMoveDir = normal.normalized;
            rigidbody.AddForce(Vector3.up * -1000.0f, ForceMode.Impulse);
        }
        else if (mOwner != null)
        {
            mOwner.OnEnterTrigger(inCollision.collider, this);
        }
    }

    void OnTriggerEnter(Collider inColl)
    {
        if (mOwner == null || enabled == false)
        {
            return;
        }

        mOwner.OnEnterTrigger(inColl, this);
    }

    void OnTriggerExit(Collider inColl)
    {
        if (mOwner == null || enabled == false)
        {
            return;
        }

        mOwner.OnExitTrigger(inColl, this);
    }
}
