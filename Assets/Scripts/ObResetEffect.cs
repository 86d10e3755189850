/*
 * Flickers a kart's child objects after the kart has been reset. ResetObject disables the PhysCar
 * and enables this component. Update then toggles child visibility every _FlickerTime seconds
 * until _FlickerCount toggles have passed. Finally it shows the children, calls
 * OnResetEffectCompleted and stops. While the WHIRL_WIND power-up is on the kart, visibility is
 * left untouched.
 */
using UnityEngine;

public class ObResetEffect : MonoBehaviour 
{
	private float  mElapsedTime = 0f;	
	private bool   mHide        = false;
	private int    mCount       = 0;
	
	private PhysCar mPhysCar     = null;

	public float _FlickerTime = 0.05f;
	/// <summary>
	/// With the defaults, 20 toggles of 0.05 s give about one second of flicker.
	/// </summary>
	public float _FlickerCount = 20;
	
	void Awake()
	{
	}

	void Update () 
	{
		mElapsedTime += Time.deltaTime;
		// Update uses mPhysCar unchecked, so ResetObject must have run before this component is
		// enabled.
		if(mCount >= _FlickerCount)
		{
			if(mPhysCar.pCurrentPowerUpOnMe != PowerupType.WHIRL_WIND)
			{
				GameUtilities.EnableChildrenRecursively(gameObject, true);
			}
			mPhysCar.OnResetEffectCompleted();
			Stop();
		}
		else if(mElapsedTime >= _FlickerTime)
		{
			mCount++;
			mElapsedTime = 0;
			// mHide is never reset, but an even flicker count returns it to the same value each
			// run.
			mHide = !mHide;
			if(mPhysCar.pCurrentPowerUpOnMe != PowerupType.WHIRL_WIND)
			{
				GameUtilities.EnableChildrenRecursively(gameObject, mHide);	
			}
		}
	}
	
	public void ResetObject()
	{
		if(mPhysCar == null)
			mPhysCar = gameObject.GetComponent(typeof(PhysCar)) as PhysCar;
		
		// Turns the kart's PhysCar off while the flicker runs.
		mPhysCar.enabled = false;
		mElapsedTime     = 0f;
		mCount           = 0;
		enabled          = true;
	}
	
	public void Stop()
	{
		mElapsedTime     = 0f;
		mCount           = 0;
		enabled          = false;
		if(mPhysCar != null && mPhysCar.pCurrentPowerUpOnMe != PowerupType.WHIRL_WIND)
		{
			GameUtilities.EnableChildrenRecursively(gameObject, true);
		}
	}
}
