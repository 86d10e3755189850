/*
 * Crushes vehicles caught between two trigger volumes. CrusherSlaveTrigger keeps a list of the
 * root objects of vehicles inside its volume. On each physics step a collider stays in
 * CrusherMasterTrigger, the master crushes a root that is also in that list and then removes it.
 * One pass therefore crushes once, until the vehicle enters the slave volume again. With
 * _ApplyImpulse set, the master instead reports an obstacle hit to any PhysCar inside it and
 * ignores the slave.
 */
using UnityEngine;
using System.Collections.Generic;

class CrusherMasterTrigger : MonoBehaviour
{
    public GameObject _SlaveTriggerObject = null;

    public bool _ApplyImpulse = false;

    /// <summary>
    /// Found in Start; while it is null the crushing branch of OnTriggerStay does nothing.
    /// </summary>
    private CrusherSlaveTrigger mSlaveTrigger = null;

    // Use this for initialization
    void Start()
    {
        if(_SlaveTriggerObject != null)
        {
            mSlaveTrigger =
                _SlaveTriggerObject.GetComponent(typeof(CrusherSlaveTrigger)) as
                    CrusherSlaveTrigger;

            if(mSlaveTrigger == null)
            {
                Debug.LogError(_SlaveTriggerObject.name +
                               "does not have a CrusherSlaveTrigger component");
            }
        }
        else
        {
            Debug.LogError("_SlaveTriggerObject not set for " +
                            gameObject.name);
        }
    }

    void OnTriggerStay(Collider col)
    {
        if(!_ApplyImpulse)
        {
            if(mSlaveTrigger == null)
                return;

            GameObject go = col.transform.root.gameObject;

            if(mSlaveTrigger.pObjectsTouchingTrigger.Contains(go))
            {
                CrushVehicle(go);

                mSlaveTrigger.pObjectsTouchingTrigger.Remove(go);
            }
        }
        else
        {
            PhysCar pCar = col.transform.root.GetComponent(typeof(PhysCar)) as
                            PhysCar;
            if(pCar != null)
            {
                pCar.HitWithObstacle(true);
            }
        }
    }

    void CrushVehicle(GameObject other)
    {
        PhysCar pCar = other.GetComponent(typeof(PhysCar)) as PhysCar;
        if(pCar != null)
        {
            // A shield absorbs the crush and is removed, a car with no powerup is reset, and any
            // other powerup leaves the car untouched.
            if(pCar.pCurrentPowerUpOnMe == PowerupType.SHIELD)
            {
                pCar.pPowerupManager.Remove();
            }
            else if(pCar.pCurrentPowerUpOnMe == PowerupType.NONE)
            {
                pCar.Reset(false);
            }
        }
    }
}

class CrusherSlaveTrigger : MonoBehaviour
{
    public List<GameObject> pObjectsTouchingTrigger
    {
        get
        {
            return mObjectsTouchingTrigger;
        }
    }

    private List<GameObject> mObjectsTouchingTrigger;

    void Start()
    {
        mObjectsTouchingTrigger = new List<GameObject>();
    }

    void OnTriggerEnter(Collider col)
    {
        // Roots are stored so a car with many colliders gets one entry, matching the root lookup
        // the master does.
        GameObject go = col.transform.root.gameObject;

        // don't save triggers that aren't from a vehicle
        if(!IsVehicle(go))
            return;

        if(!mObjectsTouchingTrigger.Contains(go))
            mObjectsTouchingTrigger.Add(go);
    }

    void OnTriggerExit(Collider col)
    {
        // Removing a root that is not in the list has no effect.
        mObjectsTouchingTrigger.Remove(col.transform.root.gameObject);
    }

    bool IsVehicle(GameObject go)
    {
        if(go.GetComponent(typeof(PhysCar)) != null)
            return true;
        if(go.GetComponent(typeof(AiPhysCar)) != null)
            return true;
        return false;
    }
}
