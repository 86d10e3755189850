/*
 * Runs a timed lightning strike on one kart as a state machine driven by Update. Activate refuses
 * a missing, shielded, finished, eliminated or already-affected car; otherwise it marks the car
 * with LIGHTNING and starts the appear animation above it. After the appear time, the kart is
 * deactivated, pinned in place and darkened. After the strike time it is reset. After the
 * disappear time, colours fade back and DeActivate frees the kart and returns the pool object. In
 * the NONE state, Update does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightningObject : MonoBehaviour
{
    Transform mKart;
    float mYDisplacement = 5;
    float mTime = 0.0f;
    float mAppearDuration = 2.5f;
    float mLightningDuration = 0.5f;
    float mDisappearDuration = 1.5f;

    Vector3 mOrgPos = Vector3.zero;

    PhysCar mCarComponent;
    PowerupTransforms mPowerupTransform;
    public MaterialEffect _Effect;

    enum LightningStates
    {
        NO_LIGHTNING,
        LIGHTNING,
        DISAPPEAR,
        NONE,
    }

    LightningStates mLightningState = LightningStates.NONE;

    public void Activate(PhysCar pCar, float yDisplacement, float rainDuration, float lightningDuration, float smokeTime,
        PowerupTransforms pwrupTransform)
    {
        enabled = true;
        // Enabled and shown before the checks so that every refusal path can go through
        // DeActivate, which hides the object and hands it back to the pool.
        gameObject.SetActiveRecursively(enabled);

        mCarComponent = pCar;
        mPowerupTransform = pwrupTransform;
        if (mCarComponent == null)
        {
            DeActivate();
            return;
        }

        if (mCarComponent.pCurrentPowerUpOnMe == PowerupType.SHIELD)
        {
            // A shield absorbs the strike: the shield is removed and the car is released without
            // being stunned.
            mCarComponent.pPowerupManager.Remove();
            DeActivate();
            return;
        }

        if (mCarComponent.pCurrentPowerUpOnMe != PowerupType.NONE || mCarComponent.pGameCompleted ||
            mCarComponent.pIsEliminated)
        {
            // Cleared so that DeActivate neither reactivates this car nor wipes the other powerup
            // mark it already carries.
            mCarComponent = null;
            DeActivate();
            return;
        }

        // Marks the car as busy for other powerups. DeActivate sets it back to NONE.
        mCarComponent.pCurrentPowerUpOnMe = PowerupType.LIGHTNING;

        mYDisplacement = yDisplacement;
        mAppearDuration = rainDuration;
        mLightningDuration = lightningDuration;
        mDisappearDuration = smokeTime;

        mKart = mCarComponent.transform;
        mOrgPos = mKart.transform.position;

        // Position the object slightly on top of the chasis
        Vector3 pos = mKart.transform.position;
        pos.y += mYDisplacement;
        transform.position = pos;
        transform.rotation = mKart.transform.rotation;

        animation.Play("Appear");
        animation.wrapMode = WrapMode.Once;

        mTime = 0.0f;
        // For example, with rainDuration 2.5, lightningDuration 0.5 and smokeTime 1.5, the effect
        // lasts a little over 4.5 s, since each phase ends on the first frame its time strictly
        // exceeds the duration.
        mLightningState = LightningStates.NO_LIGHTNING;
    }

    /// <summary>
    /// Frees the kart held by this object and clears its powerup mark; a refused car is not held.
    /// </summary>
    public void DeActivate()
    {
        mTime = 0.0f;
        mLightningState = LightningStates.NONE;

        if (mCarComponent != null)
        {
            mCarComponent.ActivateKart(true);
            mCarComponent.pCurrentPowerUpOnMe = PowerupType.NONE;
        }

        if (_Effect != null)
        {
            _Effect.SetToOrginalShaders();
        }

        enabled = false;
        gameObject.SetActiveRecursively(enabled);

        PrefabManager.pInstance.Done(PowerupType.LIGHTNING, mPowerupTransform);
    }

    public void Update()
    {
        if (mLightningState != LightningStates.NONE)
        {
            if (mLightningState == LightningStates.NO_LIGHTNING) // When there is no lightning
            {
                // During the appear phase the object follows the kart, staying mYDisplacement
                // above it.
                Vector3 pos = mKart.position;
                pos.y += mYDisplacement;
                transform.position = pos;

                mTime += Time.deltaTime;
                if (mTime > mAppearDuration)
                {
                    mCarComponent.ActivateKart(false);
                    // The pin position is captured when the strike begins, so the kart is held
                    // where it was at that moment.
                    mOrgPos = mKart.transform.position;
                    animation.Play("Idle");
                    animation.wrapMode = WrapMode.Loop;

                    mLightningState = LightningStates.LIGHTNING;

                    if (_Effect != null)
                    {
                        _Effect.pKart = mKart;
                        _Effect.MakeDark();
                    }

                    mTime = 0.0f;

                    if (SoundManager.pInstance != null && mCarComponent.pType == Vehicle.Type.USER)
                    {
                        SoundManager.pInstance.PlayPowerupSound(PowerupType.LIGHTNING, mCarComponent.pPlayerId, 0, false);
                    }

                }
            }
            else if (mLightningState == LightningStates.LIGHTNING)
            {
                // lock the car position during the stun
                mKart.transform.position = mOrgPos;

                mTime += Time.deltaTime;

                if (mTime > mLightningDuration)
                {
                    // The reset is applied once, at the end of the strike, before the fade starts.
                    mCarComponent.PowerupReset(false, PowerupType.LIGHTNING);

                    mTime = 0.0f;
                    mLightningState = LightningStates.DISAPPEAR;
                    animation.Play("Disappear");
                    animation.wrapMode = WrapMode.Once;
                }
            }
            else if (mLightningState == LightningStates.DISAPPEAR)
            {
                mTime += Time.deltaTime;

                if (_Effect != null)
                {
                    // The effect gets the total fade time and the elapsed time so it can blend
                    // from dark back toward the original colours.
                    _Effect.LerpColors(mDisappearDuration, mTime);
                }

                if (mTime > mDisappearDuration)
                {
                    if (_Effect != null)
                    {
                        _Effect.SetToOrginalShaders();
                    }
                    DeActivate();
                }
            }
        }
    }
}
