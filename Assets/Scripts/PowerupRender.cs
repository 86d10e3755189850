/*
 * Stores the car and the owning Powerup for a powerup's visual component. SetParam sets both and
 * can be overridden, and it is the only setter shown for the owner.
 */
using UnityEngine;

public class PowerupRender : MonoBehaviour 
{
    protected PhysCar mPhysCar = null;
    protected Powerup mOwner;

    public PhysCar pPhysCar
    {
        get
        {
            return mPhysCar;
        }
        set
        {
            mPhysCar = value;
        }
    }
    public Powerup pOwner
    {
        get
        {
            return mOwner;
        }
    }
    public virtual void SetParam( PhysCar inPhysCar, Powerup inOwner )
    {
        mPhysCar = inPhysCar;
        mOwner = inOwner;
    }
}
