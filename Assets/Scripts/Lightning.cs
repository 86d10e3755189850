/*
 * Strikes the kart one place ahead, or else one behind, using the LightningObject on the pooled
 * prefab when the powerup is used. The four timing fields go unchanged to LightningObject.Activate
 * along with the prefab. The powerup then finishes at once.
 */
using UnityEngine;

public class Lightning : Powerup
{
    public float _YDisplacement     = 5.0f;
    public float _AppearDuration    = 2.5f;
    public float _LightningDuration = 0.5f;
    public float _DisappearDuration = 1.5f;
    public Lightning() {}

    public override void Init()
    {
        base.Init();
        mType = PowerupType.LIGHTNING;
        mUsesExternalObject = true;
    }

    public override void Use(Transform obj)
    {
        // This is checked first because Done, which the later exits call, reads mPhysCar.
        if(mPhysCar == null) {
            Debug.LogError("LIGHTNING : USE :  PhysCar is null");
            return;
        }

        if(mUsed == true)
            return;

        // The check comes before base.Use, so a missing prefab leaves mUsed false.
        if(mPrefab == null) {
            Debug.LogError("mPrefab is null for : " + mType);
            Done();
            return;
        }
        
        base.Use(obj);

        Transform lTransform       = mPrefab._Transform;
        LightningObject lightning  = lTransform.GetComponent(typeof(LightningObject)) as LightningObject;
        
        if(lightning == null) {
            lTransform.gameObject.SetActiveRecursively(false); //this is fine because in the editor this object is disable initially
            Debug.LogError("Could not find LightningObject script under Lightning prefab.");
            Done();
            return;
        }
        
        PhysCar target = GetPlayerAtPosition(mPhysCar.pPosition - 1);

        if(target == null)
            target = GetPlayerAtPosition(mPhysCar.pPosition + 1);    
        
        // Target may be null when neither neighbour is eligible, and Activate still receives it.
        lightning.Activate(target, _YDisplacement, _AppearDuration, _LightningDuration, _DisappearDuration, mPrefab);
        
        // Give feedback when a player and an AI strike each other.
        if(SoundManager.pInstance != null && target != null)
        {
            // Feedback is true when the user hits an AI kart and false when an AI kart hits the
            // user; other pairings give none.
            if(mPhysCar.pType == Vehicle.Type.USER && target.pType == Vehicle.Type.AI)
                SoundManager.pInstance.PlayPowerupFeedback(true);
            else if(mPhysCar.pType == Vehicle.Type.AI && target.pType == Vehicle.Type.USER)
                SoundManager.pInstance.PlayPowerupFeedback(false);
        }

        Done();
    }
}
