using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds each kart's queued power-ups and those in use; every entry point does nothing in
/// time-trial and friendly modes.
/// </summary>
public class PowerupManager : MonoBehaviour 
{
    public  int _NumberOfPowerups   = 2;

    private List<Powerup> mPowerups;
    private List<Powerup> mActivePowerups;
    
    private Powerup[]     mAllPowerups = null;
    public PowerupType    _CurPwrUp; //TESTING SHIZ
    
    public PowerupType pCurrentPowerupType
    {
        get
        {
            // These modes skip Start, so mPowerups is never created there; this check must come
            // first.
            if( GameManager.pGameMode == GameModes.TIMEATTACK || GameManager.pGameMode == GameModes.FRIENDLY )
            {
                return PowerupType.NONE;
            }

            if( mPowerups.Count > 0 && mPowerups[0] != null )
            {
                // A used item still at the head reads as none.
                return mPowerups[0].pUsed ? PowerupType.NONE : mPowerups[0].pType;
            }

            return PowerupType.NONE;
        } 
    }

    public int pNumberOfPowerups
    {
        get
        {
            return _NumberOfPowerups;
        }

        set
        {
            _NumberOfPowerups = value;
        }
    }

    public List<Powerup> pPowerups
    {
        get
        {
            return mPowerups;
        }
    }

    public Powerup[] pAllPowerups
    {
        get
        {
            return mAllPowerups;
        }
    }
    
    public void Start()
    {
        if( GameManager.pGameMode == GameModes.TIMEATTACK || GameManager.pGameMode == GameModes.FRIENDLY )
        {
            return;
        }
        
        mPowerups       = new List<Powerup>(_NumberOfPowerups);
        mActivePowerups = new List<Powerup>(1);
            
        // The array length is the END value, so every type has a
        // slot.
        mAllPowerups    = new Powerup[(int)PowerupType.END];

        mAllPowerups[(int)PowerupType.WHIRL_WIND]      = gameObject.GetComponent(typeof(WhirlWind)) as WhirlWind;
        mAllPowerups[(int)PowerupType.K9MISSILE]      = gameObject.GetComponent(typeof(K9MissilePowerUp)) as K9MissilePowerUp;
        mAllPowerups[(int)PowerupType.FAKE_POWERUP]           = gameObject.GetComponent(typeof(FakePowerup)) as FakePowerup;
        mAllPowerups[(int)PowerupType.DRAGON]         = gameObject.GetComponent(typeof(Dragon)) as Dragon;
        mAllPowerups[(int)PowerupType.TOMATO]         = gameObject.GetComponent(typeof(Tomato)) as Tomato;
        mAllPowerups[(int)PowerupType.SHIELD]         = gameObject.GetComponent(typeof(Shield)) as Shield;
        mAllPowerups[(int)PowerupType.OIL_SPILL]      = gameObject.GetComponent(typeof(OilSpill)) as OilSpill;
        mAllPowerups[(int)PowerupType.LIGHTNING]      = gameObject.GetComponent(typeof(Lightning)) as Lightning;
        mAllPowerups[(int)PowerupType.FROST_BLOCK]          = gameObject.GetComponent(typeof(FrostBlock)) as FrostBlock;
        mAllPowerups[(int)PowerupType.EMP]            = gameObject.GetComponent(typeof(Emp)) as Emp;
        mAllPowerups[(int)PowerupType.BOXING_GLOVE]          = gameObject.GetComponent(typeof(BoxingGlove)) as BoxingGlove;
        mAllPowerups[(int)PowerupType.BOOMERANG]      = gameObject.GetComponent(typeof(Boomerang)) as Boomerang;

        // Debug Utilities
        for(int i = 0; i < ((int)PowerupType.END); ++i)
        {
            if(mAllPowerups[i] == null) {
                PowerupType t = (PowerupType)i;
                Debug.LogError("Powerup not found : " + t + " under : " + gameObject.transform.parent.name);
            }
        }

        foreach(Powerup pw in mAllPowerups)
        {
            // Init runs after every slot is filled, and missing components only log an error.
            if(pw != null)
                pw.Init();
        }
    }

    public void Update()
    {
        if( GameManager.pGameMode == GameModes.TIMEATTACK || GameManager.pGameMode == GameModes.FRIENDLY )
        {
            return;
        }
                
        RemoveIfDone();  //remove the done powerups.
       
        _CurPwrUp = pCurrentPowerupType; //TESTING SHIZ
    }

     // remove all powerups that are done.
    public void RemoveIfDone()
    {
        if( GameManager.pGameMode == GameModes.TIMEATTACK || GameManager.pGameMode == GameModes.FRIENDLY )
        {
            return;
        }

        Powerup pw = null;

        // Removes at most one finished power-up per frame.
        for(int i = 0; i < mActivePowerups.Count; ++i)
        {
            if(mActivePowerups[i] != null && mActivePowerups[i].pDone == true)
            {
                pw = mActivePowerups[i];
                mActivePowerups.RemoveAt(i);
                if(pw != null)
                    pw.OnRemove();
                // Breaking right after RemoveAt avoids skipping the shifted element.
                break;
            }
        }
    }

    // remove currently used powerup.
    public void Remove()
    {
        if( GameManager.pGameMode == GameModes.TIMEATTACK || GameManager.pGameMode == GameModes.FRIENDLY )
        {
            return;
        }

        if(mActivePowerups.Count > 0)
        {
            if(mActivePowerups[0] != null)
            {
                mActivePowerups[0].Done();
                mActivePowerups[0].OnRemove();
            }

            // The head is removed even if it was null.
            mActivePowerups.RemoveAt(0);
        }
    }

    public void RemoveFromList()
    {
        if( GameManager.pGameMode == GameModes.TIMEATTACK || GameManager.pGameMode == GameModes.FRIENDLY )
        {
            return;
        }

        if(mPowerups.Count > 0)
        {
            Powerup pw  = mPowerups[0];
            
            if(pw != null)
                pw.OnPowerupRemoved();

            mPowerups.RemoveAt(0);
        }
    }

    public void RemoveAll()
    {
        if( GameManager.pGameMode == GameModes.TIMEATTACK || GameManager.pGameMode == GameModes.FRIENDLY )
        {
            return;
        }

        for(int i = 0; i < mPowerups.Count; ++i)
        {
            if(mPowerups[i] != null)
            {
                // Used items are finished and cleaned up; unused ones give back their pooled
                // prefab.
                if(mPowerups[i].pUsed == true)
                {
                    mPowerups[i].Done();
                    mPowerups[i].ForceDone(); //cannot remember why I ahve created ForceDone! However it is useful for cleaning up stuffs.
                    mPowerups[i].OnRemove();
                }
                else
                {
                    mPowerups[i].OnPowerupRemoved();
                }
            }
        }

        mPowerups.Clear();
    }

    public void RemoveAllActive()
    {
        if( GameManager.pGameMode == GameModes.TIMEATTACK || GameManager.pGameMode == GameModes.FRIENDLY )
        {
            return;
        }

        for(int i = 0; i < mActivePowerups.Count; ++i)
        {
            if(mActivePowerups[i] != null && mActivePowerups[i].pUsed == true)
            {
                mActivePowerups[i].Done();
                mActivePowerups[i].ForceDone();
                mActivePowerups[i].OnRemove();
            }
        }
        
        mActivePowerups.Clear();
    }

    // Use first element in our list of powerups.
    public void Use(Transform transform)
    {
        if( GameManager.pGameMode == GameModes.TIMEATTACK || GameManager.pGameMode == GameModes.FRIENDLY )
        {
            return;
        }

        if (mPowerups.Count > 0 && mPowerups[0] != null && !mPowerups[0].pUsed)
        {
            PhysCar phys = mPowerups[0].pPhysCar;

            if (phys != null && phys.pCurrentPowerUpOnMe == PowerupType.NONE)
            {
                Powerup pw = mPowerups[0];
                pw.Use(transform);

                // A boomerang stays at the head of the queue after use instead of moving to the
                // active list.
                if (pw.pType == PowerupType.BOOMERANG)
                {
                    return;
                }
                mActivePowerups.Add(mPowerups[0]);
                mPowerups.RemoveAt(0);
            }
        }
    }

    // Add a new random powerup to our list.
    public void AddPowerup(int playerPos)
    {
        if( GameManager.pGameMode == GameModes.TIMEATTACK || GameManager.pGameMode == GameModes.FRIENDLY )
        {
            return;
        }

        if(mPowerups.Count < _NumberOfPowerups)
        {
            PowerupType type = WeightedPowerups.pInstance.GetRandomPowerup(playerPos);
            AddPowerupOfType(type);
        }
    }
    
    // Add a new powerup given type..
    public void AddPowerupOfType(PowerupType inType)
    {
        if( GameManager.pGameMode == GameModes.TIMEATTACK || GameManager.pGameMode == GameModes.FRIENDLY )
        {
            return;
        }

        if(mPowerups.Count < _NumberOfPowerups)
        {
            // Each type maps to one shared component, so picking the same type twice queues the
            // same instance twice.
            Powerup shared = mAllPowerups[(int)inType];
            if(shared != null && mPowerups.Contains(shared) && !shared.pUsed && shared.pPrefab != null && PrefabManager.pInstance != null)
            {
                // Give back the prefab held by the earlier queued pick before it is replaced.
                PrefabManager.pInstance.Done(shared.pType, shared.pPrefab);
            }
            mPowerups.Add(shared);
        
            int count = mPowerups.Count - 1;

            if(mPowerups[count] != null)
            {
                // Reset so a reused instance starts as fresh and unused.
                mPowerups[count].pDone = false;
                mPowerups[count].pUsed = false;
                
                if(PrefabManager.pInstance != null)
                {
                    // Get prefab instance for current powerup type.
                    mPowerups[count].pPrefab = PrefabManager.pInstance.GetInstance(mPowerups[count].pType, mPowerups[count].pPhysCar.pPosition);
                    mPowerups[count].OnPowerupPickedUp();
                }
            }
        }
    }
}
