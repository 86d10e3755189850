/*
 * Runs an OilSpillObject held on the pooled prefab through the powerup's life. On pickup the
 * object is bound to the prefab and the kart and activated with _Duration. Use tells it to drop
 * oil for this kart and plays feedback for a user kart. Removing an unused powerup calls the
 * object's Done. Since mUsesExternalObject is set, the base Done leaves the prefab to the object.
 */
using UnityEngine;

public class OilSpill : Powerup 
{
    public OilSpill() {}
    
    public override void Init()
    {
        base.Init();
        mType = PowerupType.OIL_SPILL;
        mUsesExternalObject = true;
    }
    
    public override void OnPowerupPickedUp()
    {
        base.OnPowerupPickedUp();
        OilSpillObject obj = null;

        Transform oilTransform = mPrefab._Transform;
        obj  = oilTransform.GetComponent(typeof(OilSpillObject)) as OilSpillObject;

        if(obj == null) {
            Debug.LogError("Could not find OilSpillObject component under OilSpill Prefab.");
        }

        if(obj != null)
        {
            obj.pPowerupTransform = mPrefab;
            obj.pKartTransform    = mPhysCar.transform;
            obj.Activate(_Duration);
        }
    }
    
    public override void OnPowerupRemoved()
    {
        // The base call returns the prefab to PrefabManager only when the powerup was never used.
        base.OnPowerupRemoved();
        
        if(mPrefab != null)
        {
            Transform oilTransform = mPrefab._Transform;
            OilSpillObject obj  = oilTransform.GetComponent(typeof(OilSpillObject)) as OilSpillObject;
            
            if(obj != null)
                obj.Done();
        }
    }

    // OilSpill usage.
    public override void Use(Transform obj)
    {
        if(mUsed == true)
            return;

        if(mPrefab == null) {
            Debug.LogError("mPrefab is null for : " + mType);
            Done();
            return;
        }

        base.Use(obj);
        OilSpillObject oilObj = null;

        Transform oilTransform = mPrefab._Transform;
        oilObj  = oilTransform.GetComponent(typeof(OilSpillObject)) as OilSpillObject;

        if(oilObj == null) {
            Debug.LogError("Could not find OilSpillObject component under OilSpill Prefab.");
        }

        if(oilObj != null)
        {
            oilObj.pPowerupTransform = mPrefab;
            oilObj.pKartTransform    = mPhysCar.transform;
            oilObj.DropOil(mPhysCar);
        }

        // Play the powerup sound if player has used it.
        if(SoundManager.pInstance != null && mPhysCar != null && mPhysCar.pType == Vehicle.Type.USER)
        {
            SoundManager.pInstance.PlayPowerupSound(PowerupType.OIL_SPILL, mPhysCar.pPlayerId, 1, false);
            SoundManager.pInstance.PlayPowerupFeedback(true);
        }

        // Done runs straight after the drop, so the base Update timer never counts down for this
        // powerup.
        Done();
    }

    public override void Done()
    {
        base.Done();
    }
}
