/*
 * A pickup that gives a boost to a car whose chassis enters its trigger, then hides itself for
 * _RespawnTime seconds. On collection it moves the cell to INVALID_POS, starts mTimer and disables
 * the other scripts on it and its children. Update counts mTimer down and, when it reaches zero,
 * restores the start position and turns those scripts back on. While mTimer is above zero,
 * triggers are ignored.
 */
using UnityEngine;

public class BoostCell : MonoBehaviour
{
	public float			_Boost = 10.0f;
	public float			_RespawnTime = 5.0f;
	
	private static Vector3	INVALID_POS;	
	private float			mTimer;
	private Vector3			mInitPos = Vector3.zero;
	private Component[]		mAllScr;
	
	public void Start()
	{
		mInitPos = transform.position;
		mAllScr = gameObject.GetComponentsInChildren(typeof(MonoBehaviour));
	}
	
	private void Update()
	{
		if(mTimer > 0.0f)
		{
			// Clamping at zero lets the exact equality test below fire once, on the frame the
			// countdown ends.
			mTimer = Mathf.Max(0.0f, mTimer - Time.deltaTime);
			if(mTimer == 0.0f)
			{
				transform.position = mInitPos;
				ToggleScript(true);
			}
		}
	}
	
	private void OnTriggerEnter(Collider inColl)
	{
		if(mTimer > 0.0f)
		{
			return;	
		}
		
		if(inColl.gameObject.layer == GameUtilities.mChassisMask)
		{			
			Transform pc = inColl.gameObject.transform.root;
			PhysCar phyCar = pc.GetComponent(typeof(PhysCar)) as PhysCar;
			
			if(phyCar != null)
			{
				// A car with a powerup acting on it collects nothing and the cell stays in place.
				if(phyCar.pCurrentPowerUpOnMe != PowerupType.NONE)
				{
					return;
				}
				else
				{
					if(phyCar.pPlayerId < PlayerManager.pNumPlayers)
					{
						ParticleManager.pInstance.PlayParticle(ParticleManager.ParticleFor.COLLECT, transform.position,
																(int)phyCar.pPlayerId, 1.0f, null);
					}
					
					phyCar.OnBoostCellCollected(this);
					
					transform.position = INVALID_POS;
					mTimer = _RespawnTime;
					ToggleScript(false);
				}
				
				if(ParticleManager.pInstance != null)
				{
					PhysCar phyCar1 = pc.GetComponent(typeof(PhysCar)) as PhysCar;
					
					if(phyCar1 != null)
					{
						if(phyCar1.pPlayerId < PlayerManager.pNumPlayers)
						{
							if(SoundManager.pInstance != null)
							{
								SoundManager.pInstance.PlayGameplaySound(SoundType.BOOST_COLLECT, phyCar1.pPlayerId);
							}
						}
					}
				}			
			}
		}
	}
	
	private void ToggleScript(bool inEnabled)
	{
		MonoBehaviour	scr;
		
		foreach(MonoBehaviour mono in mAllScr)
		{
			scr = mono;
			// This script is skipped so that its Update keeps running the countdown that later
			// turns the rest back on.
			if(scr != this)
			{
				scr.enabled = inEnabled;	
			}
		}
	}
}
