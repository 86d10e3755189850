/*
 * Handles a pooled oil-slick powerup that rides on a kart until it is dropped, then lies on the
 * track for a set time and returns itself to the prefab manager. Activate resets the children and
 * parents the object to the kart given through pKartTransform. That setter must run first, because
 * Update reads the kart every frame while in PLACE_ON_KART. DropOil moves the object two waypoints
 * back along the creator's path and raycasts down to lay the plane on the ground. Update's WAIT
 * branch then counts to mDuration and calls Done, which hands mPowerupTransform back to the pool.
 */
using UnityEngine;

public class OilSpillObject : MonoBehaviour 
{
    #region Private members
    private enum OilSpillStates { PLACE_ON_KART, WAIT, NONE }
    private Transform mPlane;
    private Transform mParticle;
    private Transform mBalloon;
    private OilSpillStates mState;
    /// <summary>
    /// Only a default; Activate overwrites it with the caller's duration.
    /// </summary>
    private float mDuration = 5.0f;
    private float mElapsedTime;
    private PowerupTransforms mPowerupTransform = null;
    private Transform mKartTransform = null;
    #endregion

    #region Public properties
    public Transform pKartTransform { set { mKartTransform = value; } }
    public PowerupTransforms pPowerupTransform { set { mPowerupTransform = value; } }
    #endregion
    #region Public functions

    public void Activate(float duration)
    {
        gameObject.SetActiveRecursively(true);
        enabled = true;
        mDuration = duration;
        mBalloon = transform.FindChild("Balloon");
        if (mBalloon != null) mBalloon.gameObject.active = true;

        mParticle = transform.FindChild("PfPrtOilDrop");
        if (mParticle != null)
        {
            // Emission stays off while the slick is carried; DropOil triggers the particles at the
            // moment of the drop.
            mParticle.particleEmitter.emit = false;
            mParticle.gameObject.active = true;
        }

        mPlane = transform.FindChild("Plane");
        // The ground plane stays hidden until DropOil finds ground under it.
        if (mPlane != null) mPlane.gameObject.active = false;

        mState = OilSpillStates.PLACE_ON_KART;
        // Parenting to the kart lets the carried slick ride along, while Update still resets its
        // exact pose each frame.
        transform.parent = mKartTransform;
        mElapsedTime = 0.0f;
    }

    public void Done()
    {
        mState = OilSpillStates.NONE;
        gameObject.SetActiveRecursively(false);
        enabled = false;
        mElapsedTime = 0.0f;
        // The pool reclaims this instance through mPowerupTransform, so that field must be set
        // before Done can run.
        PrefabManager.pInstance.Done(PowerupType.OIL_SPILL, mPowerupTransform);
    }

    public void DropOil(PhysCar creator)
    {
        if(mBalloon == null || mPlane == null)
        {
            // Without both children the slick cannot be placed, so it is released at once.
            Done();
            return;
        }

        mBalloon.gameObject.active = false;
        mPlane.gameObject.active = false;

        StartCoroutine(GameUtilities.SetParticleEmit(mParticle.gameObject, mParticle.transform.position, 0.5f));

        mState = OilSpillStates.WAIT;
        // Reparenting under the in-game powerups root detaches the slick from the kart so it stays
        // where it is dropped.
        transform.parent = PrefabManager.pInstance.pPowerupsInGame;

        // The mask is built from a layer index, so the raycast hits only colliders on the ground
        // layer.
        int groundMask = 1 << GameUtilities.mGroundMask;
        RaycastHit hit;
        mElapsedTime = 0.0f;
        
        int pathId = creator.pCurrentPathID;
        // Two nodes behind the creator wrap to the end of the path. In a 20-node path, index 1
        // gives -1, which becomes 18; index 0 gives -2, which also becomes 18.
        int waypointIdx = creator.pCurrentWaypointIdx-2;
        if (waypointIdx < 0)
            waypointIdx = PathManager.GetNodeCount(pathId)-2;

        transform.position = PathManager.GetNodePosition(pathId, waypointIdx);
        if (Physics.Raycast(mBalloon.position, -Vector3.up, out hit, 500.0f, groundMask))
        {
            mPlane.gameObject.active = true;
            Vector3 pos = hit.point;
            // Lifting the plane 0.1 units keeps it from sitting exactly in the ground surface.
            pos.y += 0.1f;
            mPlane.position = pos;
            // This tilts the plane so its up axis matches the ground normal, which lets it lie
            // flat on slopes.
            mPlane.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);

            mState = OilSpillStates.WAIT;
        }
        else
        {
            // With no ground within 500 units below, the slick is released at once.
            Done();
        }
    }
    #endregion

    #region Game loop functions
    void Update()
    {
        switch (mState)
        {
            case OilSpillStates.PLACE_ON_KART:
                // place behind cart
                transform.position = mKartTransform.position - mKartTransform.forward + mKartTransform.up;
                transform.rotation = mKartTransform.rotation;
                break;
            case OilSpillStates.WAIT:
                // The timer counts in seconds only in WAIT; in NONE, Update does nothing.
                mElapsedTime += Time.deltaTime;
                if (mElapsedTime > mDuration)
                {
                    mElapsedTime = 0.0f;
                    Done();
                }
                break;
        }
    }
    #endregion
}
