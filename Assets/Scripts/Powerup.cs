/*
 * Base component for kart powerups; Init takes the PhysCar from the parent object. It stays
 * disabled from Awake until Use enables it. Update then counts elapsed time and calls Done once
 * _Duration passes. Done disables it again and, unless mUsesExternalObject is set, hides the
 * pooled prefab and hands it back to PrefabManager. Subclasses pick targets with
 * GetPlayerAtPosition or GetKarts over LevelManager.pAllPhysCars.
 */
using UnityEngine;
using System.Collections.Generic;

public class Powerup : MonoBehaviour 
{
    // PUBLIC
    public    float _Duration;
    protected float mElapsedTime    = 0.0f;
    protected PowerupType mType     = PowerupType.NONE;
    protected Transform mObject     = null;
    protected bool mUsed            = false;
    protected bool mDone            = false;
    protected bool mUsesExternalObject = false;
    
    protected PhysCar mPhysCar = null;

    protected PowerupTransforms  mPrefab   = null;
    
    public float pDuration
    {
        set
        {
            _Duration = value;
        }
    }

    public bool pDone
    {
        get
        {
            return mDone;
        }
        set
        {
            mDone = value;
        }
    }

    public PowerupType pType
    {
        get
        {
            return mType;
        }
    }

    public bool pUsed
    {
        get
        {
            return mUsed;
        }

        set
        {
            mUsed = value;
        }
    }

    public PhysCar pPhysCar
    {
        get
        {
            return mPhysCar;
        }
    }

    public PowerupTransforms pPrefab
    {
        get
        {
            return mPrefab;
        }
        set 
        {
            mPrefab = value;
        }
    }
    
    [System.ObsoleteAttribute ("This method is obsolete; use Init method insted!")]
    public virtual void Start()
    {
       
    }

    void Awake()
    {
        // With the component disabled, Update does not run, so the timer only advances between Use
        // and Done.
        enabled = false;
    }

    public virtual void Init()
    {
        enabled = false;
        // The powerup object must sit directly under the kart; Done reads mPhysCar without a null
        // check, so Init must succeed before Done is called.
        mPhysCar = gameObject.transform.parent.GetComponent (typeof(PhysCar)) as PhysCar;
    }

    public virtual void OnPowerupPickedUp()
    {
    }
    
    public virtual void OnPowerupRemoved()
    {
        // Once used, any release goes through Done or the external object, so only an unused
        // powerup is returned here.
        if(!mUsed)
            PrefabManager.pInstance.Done(pType, pPrefab);
    }

    public virtual void Update() 
    {
        mElapsedTime += Time.deltaTime;

        // For example, a _Duration of 3 at 60 frames per second reaches Done after about 180
        // frames.
        if(mElapsedTime >= _Duration)
            Done();
    }

    public virtual void Use(Transform t)
    {
        enabled = true;
        mUsed   = true;
        mObject = t;
        mDone   = false;

        mElapsedTime = 0.0f;
        if(mPhysCar != null && mPhysCar.pUiGameInstance != null)
            mPhysCar.pUiGameInstance.PlayPowerup( mPhysCar.pPowerupManager.pCurrentPowerupType );
    }

    // This method will be called when the powerup is finished.
    public virtual void Done()
    {
        mDone              = true;
        mElapsedTime       = 0.0f;
        enabled            = false;
        mPhysCar.pCurrentPowerUpOnMe = PowerupType.NONE;

        // Subclasses that set mUsesExternalObject pass the prefab to another object, so it is
        // neither hidden nor pooled here.
        if(!mUsesExternalObject)
        {
            if(mPrefab != null)
            {
                if(mPrefab._Transform != null)
                    mPrefab._Transform.gameObject.SetActiveRecursively(false);
        
                PrefabManager.pInstance.Done(mType, mPrefab);
            }
        }
    }

    public virtual void OnDrawGizmos()
    {
    }

	public virtual void OnRemove()
	{
		if (mPhysCar != null)
		{
			mPhysCar.OnPowerupUsed();
		}
	}
    
    public virtual void OnEnterTrigger(Collider inColl,MonoBehaviour inCaller)
    {
        // Subclasses that receive forwarded triggers must override this; reaching the base fires
        // the assert.
        UtDebug.Assert(false, "NOThing in Powerup::OnEnterTrigger!!");
    }
    
    public virtual void OnExitTrigger(Collider inColl,MonoBehaviour inCaller)
    {
        UtDebug.Assert(false, "NOThing in Powerup::OnExitTrigger!!");
    }
    
    public virtual void ForceDone()
    {
    }

    protected List<PhysCar> GetKarts()
    {
        List<PhysCar> kartsAround = new List<PhysCar>(2);//for optimization

        // The leader takes positions 2 and 3, position 6 (treated as last) takes 4 and 5, and any
        // other kart takes its two neighbours, e.g. position 4 gives 3 and 5; ineligible karts are
        // skipped, so the list holds zero to two entries.
        int currentPos = mPhysCar.pPosition;
        int LastPos    = 6;

        // get in front kart if any
        if(currentPos == 1)
        {
            PhysCar kart = GetPlayerAtPosition(2);
            if(kart != null)
                kartsAround.Add(kart);

            kart = GetPlayerAtPosition(3);
            if(kart != null)
                kartsAround.Add(kart);
        }
        else if(currentPos == LastPos)
        {
            PhysCar kart = GetPlayerAtPosition(LastPos-2);
            if(kart != null)
                kartsAround.Add(kart);

            kart = GetPlayerAtPosition(LastPos-1);
            if(kart != null)
                kartsAround.Add(kart);
        }
        else
        {
            PhysCar kart = GetPlayerAtPosition(currentPos-1);
            if(kart != null)
                kartsAround.Add(kart);

            kart = GetPlayerAtPosition(currentPos+1);
            if(kart != null)
                kartsAround.Add(kart);
        }

        return kartsAround;
    }

    protected PhysCar GetPlayerAtPosition(int position)
    {
        for(int idx = 0;idx < LevelManager.pAllPhysCars.Count; idx++)
		{
			PhysCar pyc = LevelManager.pAllPhysCars[idx];
		
            // Only the first other kart at that position is examined; if it carries a powerup, is
            // eliminated, has finished, is off the ground or is resetting, the result is null and
            // the search stops.
            if(pyc.pPosition == position && pyc != mPhysCar)
            {
                // If the kart has powerup on it skip this kart.
                if( pyc.pCurrentPowerUpOnMe != PowerupType.NONE ||
                    pyc.pIsEliminated || pyc.pGameCompleted || 
                    !pyc.IsOnGround() || pyc.pIsResetting)
                    return null;
                else
                    return pyc;
            }
        }

        return null;
    }

	public virtual void ExternalObjectDone(MonoBehaviour inCaller)
	{
		
	}
}
