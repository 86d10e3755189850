/*
 * Whirlwind powerup: Use takes the pooled object, tints it for the current theme and places it on
 * the kart. It plays the In animation, queues the looping Idle, and marks the kart with
 * pCurrentPowerUpOnMe. LateUpdate keeps the object on the kart, upright, and plays Out once the
 * base elapsed time nears _Duration. Touching a kart with a shield removes the shield; touching a
 * kart with no effect resets it. Done clears the mark, returns the object to the pool, re-enables
 * the kart's children and stops the player's powerup sounds.
 */
using UnityEngine;

public class WhirlWind : Powerup {
	private enum State {
		APPEAR,
		DISAPPEAR,
		NONE
	}
	
	private float mTimeElapsed = 0.0f;
	private State mState = State.NONE;
	private Transform mWhirlWind = null;
	
	public Color _SnowyPeakColor;
	public Color _SnowyPeakNightColor;
	public Color _DesertColor;
	public Color _DesertNightColor;
	public Color _PrehistoricColor;
	public Color _ScubaColor;
	
	/// <summary>
	/// Placeholders; Use replaces both with clip lengths.
	/// </summary>
	private float mAppearDuration = 1.0f;
	private float mDisappearDuration = 1.0f;
	
	public float _Height = 3.0f;
	
	public WhirlWind() : base() {
		
	}
	
	public override void Init ()
	{
		base.Init ();
		mType = PowerupType.WHIRL_WIND;
		
		// A color left at alpha 0 gets alpha 0.5, so the tint is never fully transparent.
		if (_SnowyPeakColor.a <= 0)
			_SnowyPeakColor.a = 0.5f;
		if (_SnowyPeakNightColor.a <= 0)
			_SnowyPeakNightColor.a = 0.5f;
		if (_DesertColor.a <= 0)
			_DesertColor.a = 0.5f;
		if (_DesertNightColor.a <= 0)
			_DesertNightColor.a = 0.5f;
		if (_PrehistoricColor.a <= 0)
			_PrehistoricColor.a = 0.5f;
		if (_ScubaColor.a <= 0)
			_ScubaColor.a = 0.5f;
	}
	
	public override void Use (Transform obj)
	{
		if(mUsed == true)
			return;
		
		if (mPrefab == null) {
			Debug.LogError("mPrefab is null for : " + mType);
			Done(); return;
		}
		
		mWhirlWind = mPrefab._Transform;
		
		if (mWhirlWind == null) {
			Debug.LogError("WhirlWind prefab is null...");
			Done (); return;
		}
		
		SetPowerupThemeBasedSettings();
		
		PowerupCollision collider = mWhirlWind.GetComponent(typeof(PowerupCollision)) as PowerupCollision;
		collider.SetParam(mPhysCar, this);
		
		// Only the position is set; LateUpdate keeps it on the kart afterwards.
		mWhirlWind.transform.position = mPhysCar.pKartTransform.position;
		
		// While set, other whirlwinds leave this kart alone and Shield.Use does nothing.
		mPhysCar.pCurrentPowerUpOnMe = mType;
		mWhirlWind.gameObject.SetActiveRecursively(true);
		
		mState = State.APPEAR;
		mTimeElapsed = 0.0f;
		
		mWhirlWind.animation["In"].wrapMode = WrapMode.Once;
		mWhirlWind.animation["Idle"].wrapMode = WrapMode.Loop;
		mWhirlWind.animation["Out"].wrapMode = WrapMode.Once;
		
		mAppearDuration = mWhirlWind.animation["In"].length;
		// Out starts 0.05 s early. Example: Out 1.0 s and _Duration 8 start it at 7.05 s elapsed.
		mDisappearDuration = mWhirlWind.animation["Out"].length - 0.05f;
		
		mWhirlWind.animation.Play("In");
		mWhirlWind.animation.PlayQueued("Idle");
		
		base.Use(obj);
		
		if (SoundManager.pInstance != null && mPhysCar != null && mPhysCar.pType == Vehicle.Type.USER) {
			SoundManager.pInstance.PlayPowerupSound(PowerupType.WHIRL_WIND, mPhysCar.pPlayerId, 0, true);
			SoundManager.pInstance.PlayPowerupFeedback(true);
		}
	}
	
	public override void Done ()
	{
		mPhysCar.pCurrentPowerUpOnMe = PowerupType.NONE;
		
		if (mWhirlWind != null) {
			mWhirlWind.transform.parent = PrefabManager.pInstance.pPowerupsInGame;
			mWhirlWind.gameObject.SetActiveRecursively(false);
			mWhirlWind.parent = PrefabManager.pInstance.pPowerupsInGame;
		}
		
		GameUtilities.EnableChildrenRecursively(mPhysCar.gameObject, true);
		
		if (mPhysCar.pType == Vehicle.Type.USER) {
			// Pool name per player, e.g. id 0 gives "PowerupPool1".
			SnChannel.StopPool("PowerupPool" + (mPhysCar.pPlayerId + 1));
		}
		
		base.Done ();
	}
	
	public void LateUpdate () {
		if (mWhirlWind != null) {
			// Runs after movement, so the object tracks the kart's final position for the frame.
			mWhirlWind.position = mPhysCar.transform.position;
			
			if (mState == State.APPEAR) {
				mTimeElapsed += Time.deltaTime;
				// The appear phase ends on the base elapsed time passing the In length.
				if(mElapsedTime > mAppearDuration) {
					mState = State.NONE;
				}
			} else if (mElapsedTime >= (_Duration-mDisappearDuration) ) {
				// Guard so Out starts only once.
				if (mState != State.DISAPPEAR) {
					mTimeElapsed = 0.0f;
					mState = State.DISAPPEAR;
					GameUtilities.EnableChildrenRecursively(mPhysCar.gameObject, true);
					mWhirlWind.animation.Play("Out");
					mWhirlWind.animation.PlayQueued("Idle");
				}
			}
			
			// Kept upright, whatever the kart's rotation.
			mWhirlWind.rotation = Quaternion.identity;
		}
	}
	
	public override void OnEnterTrigger (Collider inColl, MonoBehaviour inCaller)
	{
		if (mPhysCar != null) {
			PhysCar otherCar = (inColl.transform.root.GetComponent(typeof(PhysCar)) as PhysCar);
			if (otherCar != mPhysCar && otherCar != null) {
				// A shield absorbs the hit: the other kart loses its shield instead of being
				// reset.
				if (otherCar.pCurrentPowerUpOnMe == PowerupType.SHIELD) {
					otherCar.pPowerupManager.Remove();
				} else if (otherCar.pCurrentPowerUpOnMe == PowerupType.NONE) {
					otherCar.Reset (true);
				}
			}
		}
	}
	
	public override void OnExitTrigger (Collider inColl, MonoBehaviour inCaller)
	{
		
	}
	
	private void SetPowerupThemeBasedSettings () {
		Color color;
		// Track id 2 picks the night variant for SNOWYPEAK and DESERT. Unlisted themes get grey.
		switch(GameManager.pSelectedTheme) {
			case Themes.SNOWYPEAK:
			if (GameManager.pTrackId == 2) {
				color = _SnowyPeakNightColor;
			} else {
				color = _SnowyPeakColor;
			}
			break;
			case Themes.DESERT:
			if (GameManager.pTrackId == 2) {
				color = _DesertNightColor;
			} else {
				color = _DesertColor;
			}
			break;
			case Themes.PREHISTORIC:
			color = _PrehistoricColor;
			break;
			case Themes.SCUBA:
			color = _ScubaColor;
			break;
			default:
			color = Color.grey; break;
		}
		// Applies the color to the object's materials through the "_TintColor" property.
		GameUtilities.SetMaterialColours(mWhirlWind, color, "_TintColor");		
	}
}
