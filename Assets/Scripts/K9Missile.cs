/*
 * Flies a homing projectile from a creator car along path 0's nodes toward a target car, and
 * applies the hit when it gets close. Activate places it at the creator, picks the starting node
 * and shows the target's incoming icon. Update moves it each frame, advances nodes with a
 * dot-product test, and switches to direct tracking once the target is nearer than the current
 * node. Done applies the hit. DeActivate hides the icon, releases the pool object and reports to
 * the owning Powerup; it also runs when the duration runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class K9Missile : MonoBehaviour
{
    Transform mTarget;
    bool mMoveForward = true;
    bool mIsTracking = false;
    PhysCar mTargetPhysCar;

    int mCurWayPointIndex;
    PowerupTransforms mPowerupTransform;
    Powerup mOwner;

    Vector3 mDestination = Vector3.zero;
    Vector3 mDirection = Vector3.zero;

    float mHeight = 1.0f;
    float mTimeRequired;
    float mTimeSinceRotStarted;
    float mRotationSpeed;
    float mSpeedFactor;
    float mSpeed;
    float mElapsedTime;

    Quaternion mStartRotation = Quaternion.identity;
    Quaternion mEndRotation = Quaternion.identity;

    public float _StartSpeed = 60.0f;
    public float _MaxSpeed = 200.0f;
    public float _SpeedMultiplier = 10.0f;
    /// <summary>
    /// Lifetime in seconds. Activate overwrites it with its duration argument.
    /// </summary>
    public float mDuration = 10.0f;

    public void Activate(Powerup owner, bool moveForward, PhysCar creator, PhysCar target, float duration, PowerupTransforms powerupTransform)
    {
        mOwner = owner;
        // The owner is stored before this check so that the early DeActivate can still report to
        // it. A zero duration is refused here.
        if (creator == null || target == null || duration == 0)
        {
            DeActivate();
            return;
        }

        mMoveForward = moveForward;
        mCurWayPointIndex = creator.pCurrentWaypointIdx;

        transform.position = creator.transform.position;
        transform.LookAt(creator.GetWayPointAt(creator.pCurrentWaypointIdx));

        mDuration = duration;

        mTarget = target.transform;
        mPowerupTransform = powerupTransform;

        enabled = true;
        gameObject.SetActiveRecursively(enabled);

        mSpeed = _StartSpeed;
        mElapsedTime = 0;

        if (mTarget != null)
        {
            mTargetPhysCar = mTarget.gameObject.GetComponent(typeof(PhysCar)) as PhysCar;

            if (mTargetPhysCar.pUiGameInstance != null)
            {
                if (mOwner != null)
                {
                    // The icon carries the owner's powerup type, and the incoming sound plays only
                    // for a user-controlled target.
                    mTargetPhysCar.pUiGameInstance.ShowK9MissileIcon(true, mOwner.pType);
                    if (SoundManager.pInstance != null && mTargetPhysCar.pType == Vehicle.Type.USER)
                    {
                        SoundManager.pInstance.PlayGameplaySound(SoundType.POWERUP_INCOMING, mTargetPhysCar.pPlayerId);
                    }
                }
                else
                {
                    mTargetPhysCar.pUiGameInstance.ShowK9MissileIcon(false, PowerupType.NONE);
                }
            }

            if (!mMoveForward)
            {
                // Moving backward starts from the node before the creator's. MoveToNextNode wraps
                // an index of -1 to the last node of path 0.
                mCurWayPointIndex--;
            }

            MoveToNextNode();
        }
        else
        {
            DeActivate();
        }
    }

    public void Update()
    {
        mElapsedTime += Time.deltaTime;

        // Checked first, so an expired missile does no more movement or hit testing this frame.
        if (mElapsedTime >= mDuration)
        {
            mElapsedTime = 0;
            DeActivate();
            return;
        }

        if (mIsTracking)
        {
            // While tracking, the heading is recomputed every frame from the target's current
            // position, so the missile follows a moving car.
            mDestination = mTarget.position;
            mDirection = mDestination - transform.position;
            mDirection.Normalize();

            transform.LookAt(mDestination);
        }
        else
        {
            mTimeSinceRotStarted += Time.deltaTime;
            // Fraction of the planned turn that is done. With mTimeRequired at 0.5 s, the rotation
            // is halfway after 0.25 s, and Quaternion.Slerp clamps the fraction at 1 after that
            // time.
            mSpeedFactor = mTimeSinceRotStarted / mTimeRequired;

            transform.rotation = Quaternion.Slerp(mStartRotation, mEndRotation, mSpeedFactor);
        }

        // Movement follows mDirection, not the facing.
        transform.position += mDirection * mSpeed * Time.deltaTime;

        // Speed rises by _SpeedMultiplier per second up to _MaxSpeed. With the defaults 60, 10 and
        // 200, it reaches 160 after 10 s and the cap after 14 s.
        mSpeed += Time.deltaTime * _SpeedMultiplier;
        mSpeed = Mathf.Min(mSpeed, _MaxSpeed);

        // The next node along the travel direction, wrapped around path 0's node count. It serves
        // only as the reference for the passing test below.
        int nextNode = mMoveForward ? mCurWayPointIndex + 1 : mCurWayPointIndex - 1;
        if (mMoveForward && nextNode == PathManager.GetNodeCount(0))
        {
            nextNode = 0;
        }
        else if (!mMoveForward && nextNode < 0)
        {
            nextNode = PathManager.GetNodeCount(0) - 1;
        }

        Vector3 vehicleToNodeDir = transform.position - PathManager.GetNodePosition(0, mCurWayPointIndex);
        Vector3 nextnodeToNodeDir = PathManager.GetNodePosition(0, nextNode) - PathManager.GetNodePosition(0, mCurWayPointIndex);

        // we want a +ve dot product and as we get near , length of nextnodeToNodeDir will get shorter and 
        // dot product will get near zero.
        if (Vector3.Dot(vehicleToNodeDir, nextnodeToNodeDir) > 0.0f)
        {
            // The node index advances even while tracking. MoveToNextNode may then turn tracking
            // off again if the new node is closer than the target.
            if (mMoveForward)
            {
                mCurWayPointIndex++;
            }
            else
            {
                mCurWayPointIndex--;
            }

            MoveToNextNode();
        }

        // Hit radius of 3 units, compared in squared form (9).
        if ((transform.position - mTarget.position).sqrMagnitude < 3 * 3)
        {
            if (mTargetPhysCar == null)
            {
                Debug.LogError("mTargetPhysCar is null");
            }
            else if (mTargetPhysCar.pType == Vehicle.Type.USER)
            {
                // The missile particle plays only for a user target whose current powerup is
                // K9MISSILE. Done runs in every case.
                if (ParticleManager.pInstance != null && mTargetPhysCar.pCurrentPowerUpOnMe == PowerupType.K9MISSILE)
                {
                    ParticleManager.pInstance.PlayParticle(ParticleManager.ParticleFor.MISSILE, mTargetPhysCar.transform.position,
                        (int)mTargetPhysCar.pPlayerId, 1.0f, null);
                }
            }

            Done();
        }
    }

    // Collided with target physcar
    public void Done()
    {
        // A missile with no resolved target car skips all effects and is only deactivated.
        if (mTargetPhysCar != null)
        {
            if (SoundManager.pInstance != null && mTargetPhysCar.pType == Vehicle.Type.USER)
            {
                // Rumble, hit sound and feedback apply only to user-controlled targets and need
                // the SoundManager instance.
                WiiInputControl.PlayWiiMoteRumble((int)mTargetPhysCar.pPlayerId);
                if (mOwner.pType == PowerupType.K9MISSILE)
                {
                    SoundManager.pInstance.PlayPowerupSound(PowerupType.K9MISSILE, mTargetPhysCar.pPlayerId, 1, false);
                }
                else if (mOwner.pType == PowerupType.BOOMERANG)
                {
                    SoundManager.pInstance.PlayPowerupSound(PowerupType.BOOMERANG, mTargetPhysCar.pPlayerId, 1, false);
                }
                else if (mOwner.pType == PowerupType.BOXING_GLOVE)
                {
                    SoundManager.pInstance.PlayPowerupSound(PowerupType.BOXING_GLOVE, mTargetPhysCar.pPlayerId, 1, false);
                }

                SoundManager.pInstance.PlayPowerupFeedback(false);

                if (mOwner.pType == PowerupType.BOOMERANG || mOwner.pType == PowerupType.BOXING_GLOVE)
                {
                    SoundManager.pInstance.PlayGameplaySound(SoundType.SOMERSAULT, mTargetPhysCar.pPlayerId);
                }
            }
            // A shield absorbs the hit; otherwise a reset happens only when the target has no
            // other powerup on it and has not finished, and a glove steals the target's powerup.
            if (mTargetPhysCar.pCurrentPowerUpOnMe == PowerupType.SHIELD)
            {
                mTargetPhysCar.pPowerupManager.Remove();
            }
            else if (mTargetPhysCar.pCurrentPowerUpOnMe == PowerupType.NONE && !mTargetPhysCar.pGameCompleted)
            {
                // The reset is given the owner's type. The attacking car then plays its joy
                // animation, and a boxing glove hit also moves the target's powerup to the
                // attacker.
                mTargetPhysCar.PowerupReset(true, mOwner.pType);
                if (mOwner != null)
                {
                    mOwner.pPhysCar.PlayJoyAnim();
                    if (mOwner.pType == PowerupType.BOXING_GLOVE)
                    {
                        mOwner.pPhysCar.StealPowerupFrom(mTargetPhysCar);
                    }
                }
            }

            if (mTargetPhysCar.pUiGameInstance != null)
            {
                if (mOwner != null)
                {
                    mTargetPhysCar.pUiGameInstance.ShowK9MissileIcon(false, mOwner.pType);
                }
                else
                {
                    mTargetPhysCar.pUiGameInstance.ShowK9MissileIcon(false, PowerupType.NONE);
                }
            }
        }

        DeActivate();
    }

    void MoveToNextNode()
    {
        // Wraps the index into path 0: an index past the end goes to node 0, and any negative
        // index goes to the last node.
        if (mMoveForward && mCurWayPointIndex >= PathManager.GetNodeCount(0))
        {
            mCurWayPointIndex = 0;
        }
        else if (mCurWayPointIndex < 0)
        {
            mCurWayPointIndex = PathManager.GetNodeCount(0) - 1;
        }

        float distBetweenTargetAndMissile = Vector3.Distance(transform.position, mTarget.position);
        float distBetweenWPAndMissile = Vector3.Distance(transform.position, PathManager.GetNodePosition(0, mCurWayPointIndex));

        // Tracking starts once the target is nearer than the waypoint. For example, a target 12
        // units away with the node 20 units away switches to direct homing.
        if (distBetweenTargetAndMissile < distBetweenWPAndMissile)
        {
            mIsTracking = true;
        }
        else
        {
            mIsTracking = false;
            mDestination = PathManager.GetNodePosition(0, mCurWayPointIndex);
            // Aims mHeight (1 unit) above the node.
            mDestination.y += mHeight;
            mDirection = mDestination - transform.position;
            mDirection.Normalize();

            // Turn time equals travel time at the current speed. For example, 30 units at 60
            // units/s gives 0.5 s.
            mTimeRequired = Vector3.Distance(transform.position, mDestination) / mSpeed;
            mStartRotation = transform.rotation;
            mEndRotation = PathManager.GetNodeRot(0, mCurWayPointIndex);
            mTimeSinceRotStarted = 0;
            mSpeedFactor = 0;
        }
        transform.LookAt(mDestination);
    }

    public void DeActivate()
    {
        if (mTargetPhysCar != null)
        {
            if (mTargetPhysCar.pUiGameInstance != null)
            {
                if (mOwner != null)
                {
                    mTargetPhysCar.pUiGameInstance.ShowK9MissileIcon(false, mOwner.pType);
                }
                else
                {
                    mTargetPhysCar.pUiGameInstance.ShowK9MissileIcon(false, PowerupType.NONE);
                }
            }
        }

        if (mOwner != null)
        {
            // Boomerang does not come from prefab manager's list
            if (mOwner.pType != PowerupType.BOOMERANG)
            {
                PrefabManager.pInstance.Done(mOwner.pType, mPowerupTransform);
            }
            // The owner is told this missile has finished whenever an owner exists, including for
            // boomerangs, which skip the pool return.
            mOwner.ExternalObjectDone(this);
        }
        else
        {
            UtDebug.LogWarning(" OWner is not set for missile ..... ");
            // With no owner, the object is returned under the K9MISSILE type.
            PrefabManager.pInstance.Done(PowerupType.K9MISSILE, mPowerupTransform);
        }

        enabled = false;
        gameObject.SetActiveRecursively(enabled);
    }
}
