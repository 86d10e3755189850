/*
 * Runs the tomato powerup. It darkens the hit karts through MaterialEffect slots and puts a screen
 * splat in front of each hit car's camera, fades it, and then releases itself. Two splat instances
 * are created once from the prefab manager's dirt splat and reused, and their materials are cached
 * for alpha fading. Activate filters out shielded or already-affected cars, marks the rest as
 * TOMATO and pairs car i with splat i and _Effect[i], so the car list must be no longer than
 * either array. Update drives darkening, fading and scaling by field of view until mDuration ends.
 * DeActivate undoes all of this and returns the object to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class TomatoSplat : MonoBehaviour
{
    #region Private members
    private float mDuration;
    private float mElapsedTime;
    private List<PhysCar> mPhysCars;
    private PowerupTransforms mPowerupTransform;
    private Transform[] mSplats;
    private Material[] mSplatMaterials;
    /// <summary>
    /// Only a default; Activate overwrites it with fadeDelay.
    /// </summary>
    private float mFadeoutStartDelay = 3.0f;
    public MaterialEffect[] _Effect;
    public float _StartAlpha = 0.8f;
    public float _Distance = 2.65f;
    /// <summary>
    /// Despite its name, this accumulates seconds since fading began.
    /// </summary>
    float mFadeoutStartTime;
    #endregion

    #region Game loop functions
    void Start()
    {
        CreateInstances();
    }

    private void CreateInstances()
    {
        // The null check on mSplats makes creation happen at most once per object.
        if (PrefabManager.pInstance != null && mSplats == null)
        {
            if (PrefabManager.pInstance._DirtSplat != null)
            {
                // Create two instances - one for each player screen
                int numInstance = 2;
                mSplats = new Transform[numInstance];
                mSplatMaterials = new Material[numInstance];
                for (int i = 0; i < numInstance; i++)
                {
                    mSplats[i] = Instantiate(PrefabManager.pInstance._DirtSplat) as Transform;
                    mSplats[i].name = name + "-" + i;
                    mSplats[i].parent = PrefabManager.pInstance.pPowerupsInGame;
                    mSplats[i].position = Vector3.zero;
                    // This sets the position relative to the in-game powerups root.
                    mSplats[i].localPosition = new Vector3(0, 0, 1.0f);
                    mSplats[i].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                    // Each splat stays hidden until Activate attaches it to a camera.
                    mSplats[i].gameObject.SetActiveRecursively(false);

                    Transform screen = mSplats[i].FindChild("DirtScreen");
                    if (screen != null)
                    {
                        // Reading renderer.material gives each splat its own material copy, so
                        // fading one does not change the other.
                        mSplatMaterials[i] = screen.gameObject.renderer.material;
                    }
                    else
                    {
                        Debug.LogError("Could not find DirtScreen under PfDirtSplat.");
                    }
                }
            }
            else
            {
                Debug.LogError("Please assign _DirtSplat under prefab manager.");
            }
        }
    }
    #endregion
    

    #region Public functions
    public void Activate(List<PhysCar> cars, float duration, PowerupTransforms trans, float fadeDelay)
    {
        // This covers an Activate that runs before Start or after the instances were destroyed.
        if (mSplats == null || mSplats[0] == null)
        {
            CreateInstances();
        }

        this.enabled = true;
        this.gameObject.SetActiveRecursively(this.enabled);
        mElapsedTime = 0.0f;
        mPhysCars = cars;
        // Three seconds are added to the duration, so a duration of 5 runs for 8 seconds, and the
        // darkening lerp spans all 8.
        mDuration = duration + 3.0f;
        mPowerupTransform = trans;
        mFadeoutStartDelay = fadeDelay;
        mFadeoutStartTime = 0.0f;

        if (mPhysCars == null)
        {
            DeActivate();
            return;
        }

        if (mPhysCars.Count == 0)
        {
            Debug.LogError("Count is zero.." + Time.timeSinceLevelLoad);
            DeActivate();
            return;
        }

        for (int i = 0; i < mPhysCars.Count; i++)
        {
            PhysCar car = mPhysCars[i];
            // A shield absorbs the hit: the shield is removed and the car is spared.
            if (car.pCurrentPowerUpOnMe == PowerupType.SHIELD)
            {
                car.pPowerupManager.Remove();
                mPhysCars.RemoveAt(i); // just give back powerup to the player not to block another car..
                // Stepping i back keeps the element that shifted into slot i from being skipped.
                // Removing B from [A, B, C] moves C to index 1.
                i--;
            }
            else if (car.pCurrentPowerUpOnMe != PowerupType.NONE)
            {
                // Dropping these cars also stops DeActivate from resetting their other powerup to
                // NONE.
                mPhysCars.RemoveAt(i);
                i--;
            }
        }

        if (mPhysCars.Count == 0)
        {
            DeActivate();
            return;
        }

        Vector3 scale = Vector3.one;

        // Splat size depends on the player count, and other counts keep Vector3.one. Update
        // replaces this scale from the field of view on its first frame.
        switch (PlayerManager.pNumPlayers)
        {
            case 1:
			case 2:
                scale.x = 1.5f;
                scale.y = 0.75f;
                break;
            case 3:
			case 4:
                scale.x = .7f;
				scale.y = 0.5f;
                break; 
        }
		
        for (int i = 0; i < mPhysCars.Count; i++)
        {
            PhysCar car = mPhysCars[i];
            car.pCurrentPowerUpOnMe = PowerupType.TOMATO;
            _Effect[i].pKart = car.transform;
            _Effect[i].MakeDark();

            // cars that have been hit by a tomato needs to be assigned a splat
            if (car.pCamera != null)
            {
                mSplats[i].parent = car.pCamera.transform;
                mSplats[i].position = Vector3.zero;

                mSplats[i].localPosition = new Vector3(0, 0, _Distance);
                mSplats[i].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                mSplats[i].transform.localScale = scale;
                mSplats[i].gameObject.SetActiveRecursively(true);
                // Putting the splat on the car's pThisPlayerOnlyMask layer limits it to that
                // player's camera.
                GameUtilities.SetLayerRecursively(mSplats[i].gameObject, car.pThisPlayerOnlyMask);

                // play powerup sound
                if (SoundManager.pInstance != null && car != null && car.pType == Vehicle.Type.USER)
                {
                    SoundManager.pInstance.PlayPowerupSound(PowerupType.TOMATO, car.pPlayerId, 0, false);
                    SoundManager.pInstance.PlayPowerupFeedback(false);
                }
            }
        }
    }

    void Update()
    {
        mElapsedTime += Time.deltaTime;
        if (mElapsedTime >= mDuration)
        {
            DeActivate();
        }
        else
        {
            foreach(MaterialEffect effect in _Effect)
            {
                // The darkening is interpolated over the whole extended duration.
                effect.LerpColors(mDuration, mElapsedTime);
            }

            if (mElapsedTime >= mFadeoutStartDelay)
            {
                mFadeoutStartTime += Time.deltaTime;
                // With duration 5 and a delay of 3, fadeOutTime is 5. Alpha stays at 0.8 until 1
                // second of fading has passed, and after 2.5 seconds it reaches 0.5. Both
                // materials fade even if only one splat is shown.
                float fadeOutTime = mDuration - mFadeoutStartDelay;
                for (int i = 0; i < mSplatMaterials.Length; i++)
                {
                    // start to fade at mFadeoutStartDelay till mDuration is over...
                    Color c = mSplatMaterials[i].color;
                    c.a = Mathf.Min(_StartAlpha, 1.0f - (mFadeoutStartTime / fadeOutTime));
                    mSplatMaterials[i].color = c;
                }
            }

            for (int i = 0; i < mPhysCars.Count; i++)
            {
                PhysCar car = mPhysCars[i];
                if (car.pCamera != null)
                {
                    Vector3 scale = Vector3.one;
                    // The splat grows with the camera's zoom. A field of view of 60 with a _MinFOV
                    // of 40 gives a scale of 2.25.
                    scale *= car.pCamera.camera.fieldOfView / car.pCamera._MinFOV * 1.5f;
                    mSplats[i].transform.localScale = scale;
                }
            }
        }
    }
    public void DeActivate()
    {
        if (mPhysCars != null)
        {
            foreach (PhysCar car in mPhysCars)
            {
                // Only cars still in the list are reset, so cars filtered out in Activate keep
                // their state.
                car.pCurrentPowerUpOnMe = PowerupType.NONE;
            }
        }

        if (mSplats != null)
        {
            for (int i = 0; i < mSplats.Length; i++)
            {
                // Splats go back under the powerups root so they are not left attached to a
                // camera.
                mSplats[i].parent = PrefabManager.pInstance.pPowerupsInGame;
                mSplats[i].gameObject.SetActiveRecursively(false);
            }
        }

        if (mSplatMaterials != null)
        {
            for (int i = 0; i < mSplatMaterials.Length; i++)
            {
                Color c = mSplatMaterials[i].color;
                // Alpha is restored so the next use starts opaque at _StartAlpha.
                c.a = _StartAlpha;
                mSplatMaterials[i].color = c;
            }
        }

        mElapsedTime = 0;
        this.enabled = false;
        this.gameObject.SetActiveRecursively(this.enabled);
        PrefabManager.pInstance.Done(PowerupType.TOMATO, mPowerupTransform);
        foreach(MaterialEffect effect in _Effect)
        {
            effect.SetToOrginalShaders();
        }
    }
    #endregion
}
