/*
 * Forwards Unity trigger enter and exit events to mOwner, passing itself as the caller, and
 * ignores them while mOwner is null.
 */
using UnityEngine;

public class PowerupCollision : PowerupRender
{

    public PowerupCollision() {}

    private void OnTriggerEnter(Collider inColl)
    {
        
        if(mOwner == null) {
            return;
        }
        
        mOwner.OnEnterTrigger(inColl, this);
    }

    private void OnTriggerExit(Collider inColl)
    {
        
        if(mOwner == null) {
            return;
        }
        
        mOwner.OnExitTrigger(inColl, this);
    }
}
