/*
 * A decoy pickup that reacts when a car chassis enters its trigger and then returns itself to
 * PrefabManager's pool. Activate stores the pool slot and shows the object and its rotator.
 * DeActivate hides both and hands the same slot back, so Activate must run first for the slot to
 * be set.
 */
using System.Collections.Generic;
using UnityEngine;

public class FakePowerupObj : PowerupRender
{
    private ObRotate mRotateScript;
    private PowerupTransforms mPowerupTransform;

    void Start()
    {
        mRotateScript = GetComponent(typeof(ObRotate)) as ObRotate;
    }

    void OnTriggerEnter(Collider inColl)
    {
        if (inColl.gameObject.layer == GameUtilities.mChassisMask)
        {
            PhysCar phyCar = inColl.gameObject.transform.root.GetComponent(typeof(PhysCar)) as PhysCar;
            if (phyCar != null)
            {
                // Only cars with no powerup on them or with a shield are affected. A car carrying
                // any other powerup makes the handler return early and leaves the decoy active.
                if (phyCar.pCurrentPowerUpOnMe == PowerupType.SHIELD || phyCar.pCurrentPowerUpOnMe == PowerupType.NONE)
                {
                    if (SoundManager.pInstance != null && phyCar.pType == Vehicle.Type.USER)
                    {
                        SoundManager.pInstance.PlayPowerupSound(PowerupType.FAKE_POWERUP, phyCar.pPlayerId, 0, false);
                    }
                }

                if (phyCar.pCurrentPowerUpOnMe == PowerupType.SHIELD)
                {
                    // A shield absorbs the decoy: the car's current powerup is removed instead of
                    // the car being reset.
                    phyCar.pPowerupManager.Remove();
                }
                else if (phyCar.pCurrentPowerUpOnMe == PowerupType.NONE)
                {
                    phyCar.Reset(true);

                    if (SoundManager.pInstance != null && phyCar.pType == Vehicle.Type.USER)
                    {
                        SoundManager.pInstance.PlayPowerupFeedback(false);
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                // A chassis with no PhysCar at its root is logged, but it still uses up the decoy.
                Debug.LogError("PhysCar Could not be found under : " + inColl.gameObject.name);
            }

            DeActivate();
        }
    }

    public void Activate(PowerupTransforms powerupTransform)
    {
        enabled = true;
        mPowerupTransform = powerupTransform;

        gameObject.SetActiveRecursively(true);

        if (mRotateScript != null)
        {
            mRotateScript.enabled = true;
        }
    }

    public void DeActivate()
    {
        enabled = false;
        gameObject.SetActiveRecursively(false);

        if (mRotateScript != null)
        {
            mRotateScript.enabled = false;
        }

        PrefabManager.pInstance.Done(PowerupType.FAKE_POWERUP, mPowerupTransform);
    }
}
