using UnityEngine;

/// <summary>
/// Keeps a visual wheel posed and placed to match its WheelCollider; the collider does the physics,
/// this only renders it.
/// </summary>
public class Wheel : MonoBehaviour
{
    //make the correspondingt collider border specific in the editor code for setting up the wheels.
    public WheelCollider _CorrespondingCollider;

    //for rotation rendering
    private float mRotationValue;
    private Vector3 mOffsetToCollider;

    //Unity components
    private Transform mTransform;
    private Transform mColliderTransform;

    /// <summary>
    /// -1 sets every bit, so the settle ray hits all layers.
    /// </summary>
    private LayerMask mRaycastMask = -1;

    //2 is about a high enough threshold
    private const float SLIP_THRESHOLD = 2.0f;

    private const float STEER_ROT_FACTOR = 2.5f;
    private const float ROT_FACTOR = 6.0f;

    void Awake()
    {
        mTransform = transform;
        mColliderTransform = _CorrespondingCollider.transform;
    }

    public void Update()
    {
        // Rotation is rebuilt from the collider each frame, so roll and steer never accumulate
        // drift; steer is exaggerated 2.5x for looks.
        mTransform.rotation = mColliderTransform.rotation * Quaternion.Euler(mRotationValue, _CorrespondingCollider.steerAngle * STEER_ROT_FACTOR, 0.0f);

        // Example: 100 rpm at 0.02 s per frame adds 12 degrees of roll.
        mRotationValue += (_CorrespondingCollider.rpm) * ROT_FACTOR * Time.deltaTime;

        //don't settle the wheels every frame. Just every 5 frames.
        if (Time.frameCount % 5 == 0)
        {
            RaycastHit rayHit = new RaycastHit();

            Vector3 wheelCenter = mColliderTransform.TransformPoint(_CorrespondingCollider.center);
            //cast a ray that's coming down from the wheel's center and ends at edge of the tire plus the suspension distance
            if (Physics.Raycast(wheelCenter, -mColliderTransform.up, out rayHit, _CorrespondingCollider.suspensionDistance + _CorrespondingCollider.radius, mRaycastMask))
            {
                // Lifts the wheel centre one radius above the hit point so the tire rests on the
                // surface.
                mTransform.position = rayHit.point + (mColliderTransform.up * _CorrespondingCollider.radius);
            }
            else
            {
                //wheel is "in the air":
                mTransform.position = wheelCenter - (mColliderTransform.up * _CorrespondingCollider.suspensionDistance);
            }

            // The stored offset is in collider space and is applied after either placement,
            // keeping the mesh aligned with its collider.
            mTransform.position += mColliderTransform.TransformDirection(mOffsetToCollider);
        }
    }
}
