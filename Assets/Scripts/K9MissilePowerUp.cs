/*
 * Fires a K9Missile at the kart one place ahead, or failing that one place behind, when the
 * powerup is used. Use finds the target with the base lookup and starts the K9Missile component
 * found on the pooled prefab. It plays sound feedback for a user kart and then finishes the
 * powerup at once. Because mUsesExternalObject is set, the base Done never releases the prefab, so
 * the no-target path returns it to PrefabManager itself.
 */
using UnityEngine;

public class K9MissilePowerUp : Powerup
{
    public K9MissilePowerUp() {}

    public override void Init()
    {
        base.Init();
        mType = PowerupType.K9MISSILE;
        mUsesExternalObject = true;
    }

    // Missile usage.
    public override void Use(Transform obj)
    {
        if(mUsed == true)
            return;

        base.Use(obj);

        GameObject target = null;
        PhysCar    targetKart = null;

        // Try to find target.
        targetKart = GetPlayerAtPosition(mPhysCar.pPosition - 1); 
      
        // The kart just ahead (one position number lower) is tried first; if it is absent or
        // ineligible, the kart just behind is used.
        if(targetKart == null)
            targetKart = GetPlayerAtPosition(mPhysCar.pPosition + 1);

        if(targetKart == null) {
            // No missile will take the prefab, so it goes back to the pool here; Done alone would
            // not release it for this powerup.
            PrefabManager.pInstance.Done(mType, mPrefab);
            Done();
            return;
        }
                
        if(mPrefab == null) {
            Debug.LogError("mPrefab is null for : " + mType);
            Done();
            return;
        }
        
        target = targetKart.gameObject;
       
        // If we found target then move on.
        if(target != null && targetKart != null)
        {
            // Get the position where missile should strike the target.
            Vector3 hitPos = mObject.transform.position;
            hitPos.y       += 1.0f;

            // Initiate the missile parameters.
            K9Missile mis = null;

            if(mPrefab != null)
            {
                Transform missile = mPrefab._Transform;
                mis               = missile.GetComponent(typeof(K9Missile)) as K9Missile;
            }
            
            if(target != null)
            {
                if(mis != null)
                {
                    if(mPhysCar != null && SoundManager.pInstance != null && mPhysCar.pType == Vehicle.Type.USER)
                    {
                        SoundManager.pInstance.PlayPowerupSound(PowerupType.K9MISSILE, mPhysCar.pPlayerId, 0, false);
                        SoundManager.pInstance.PlayPowerupFeedback(true);
                    }
                    
                    // A smaller position number means the target is ahead, e.g. own position 3 and
                    // target position 2 gives true.
                    bool posFront = targetKart.pPosition < mPhysCar.pPosition;
                    mis.Activate(this, posFront, mPhysCar, targetKart, _Duration, mPrefab);
                }
                else
                {
                    Debug.LogError("Could not find k9missile script under K9Missile prefab");
                    Destroy(mis.gameObject);
                }
            }
        }
        else
            Debug.LogError ("No target found for K9Missile.");

        // Finishing right after activation disables this component, so the base Update timer never
        // runs; _Duration is handed to the missile instead.
        Done();
    }

    public override void Done()
    {            
        base.Done();
    }
}
