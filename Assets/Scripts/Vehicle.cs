/*
 * Base Unity component for a race kart; the same code serves user-driven and AI karts, split by
 * the Type value. It keeps one racer's progress (laps, checkpoints, coins, position, race and lap
 * time) and mirrors that progress into the per-player UiGameInstance bound when pPlayerId is set.
 * Driver animation goes through AvAvatar, and the react, win and lose clips are chained by
 * animation events that land in OnAnimEvent. The usual call order is: set pPlayerId, then Init,
 * then StartGame (which runs Restart), then LapCompleted, OnReachCheckPoint or OnCollectiblePickup
 * until OnGameComplete picks OnWin or OnLoose. Static PersistInt slots, indexed by player ID,
 * carry the grand prix roster and points from race to race.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Nearly every gameplay hook is virtual, and several of them read GameManager singletons and
/// LevelManager statics directly. Those must exist whenever a hook can reach them without a null
/// check.
/// </summary>
public class Vehicle : MonoBehaviour
{
	/// <summary>
	/// The underlying values are HOLDCUP = 0 and ENDED = 1. These match the integer IDs passed to
	/// RegisterAnimEvent in SetupAnimEvents, and OnAnimEvent casts the event's _ID back to this
	/// enum.
	/// </summary>
	public enum AnimEventID
	{
		HOLDCUP,
		ENDED
	}

	/// <summary>
	/// END appears to act as the unset value, since mType starts at END.
	/// </summary>
	public enum Type
	{
		USER,
		AI,
		END
	}

	[Serializable]
	public class SurfaceParticle
	{
		public GameObject _TireDebriLeft;

		public GameObject _TireDebriRight;
	}

	[Serializable]
	public class BodyParticles
	{
		public GameObject _DriftLeft;

		public GameObject _DriftRight;

		public GameObject _TireDirtLeft;

		public GameObject _TireDirtRight;

		public GameObject _HitSpark;

		public GameObject _Bump;

		public GameObject[] _Exhaust;

		public Color[] _ExhaustColorBoost;

		public Color[] _ExhaustColorNormal;

		public float _MinExhaustEmission = 5f;

		public float _MaxExhaustEmission = 15f;
	}

	/// <summary>
	/// This is the count of numbered win clips. OnWin picks an index from 1 to 9, and
	/// SetupAnimEvents registers JumpWin01 through JumpWin09.
	/// </summary>
	public const byte NUM_WIN_ANIM = 9;

	/// <summary>
	/// This is the count of numbered lose clips. OnLoose picks an index from 1 to 10, and
	/// SetupAnimEvents registers JumpLose01 through JumpLose10.
	/// </summary>
	public const byte NUM_LOSE_ANIM = 10;

	public const string ANIM_IDLE = "Idle";

	public const string ANIM_SPEEDING = "Booster";

	public const string ANIM_START_SPEEDING = "StartSpeeding";

	public const string ANIM_TURNLEFT = "TurnLeftStart";

	public const string ANIM_TURNLEFT_END = "TurnLeftEnd";

	public const string ANIM_TURNRIGHT = "TurnRightStart";

	public const string ANIM_TURNRIGHT_END = "TurnRightEnd";

	public const string ANIM_WIN_JUMP = "JumpWin";

	public const string ANIM_WIN = "Win";

	public const string ANIM_LOSE_JUMP = "JumpLose";

	public const string ANIM_LOSE = "Lose";

	public const string ANIM_REACT_LEFT = "ReactLeftLook";

	public const string ANIM_REACT_RIGHT = "ReactRightLook";

	public const string ANIM_RECEIVE_HIT = "ReceiveHit";

	public const string ANIM_REVERSE_START = "ReverseStart";

	public const string ANIM_REVERSE_END = "ReverseEnd";

	public const string ANIM_SOMERSAULT = "SomerSault";

	public const string ANIM_LAND = "Land";

	public const string ANIM_WAVE = "Wave";

	public const string ANIM_CRASH = "Crash";

	public const string ANIM_CRASH_LOOK = "CrashLookBack";

	public const string ANIM_BANG = "BangCar";

	public const string ANIM_HITJOY = "HitJoy";

	public const string ANIM_CRASH_FALL = "CrashFall";

	public const string ANIM_BOUNCE = "Bounce";

	public const string ANIM_BOUNCE1 = "Bounce01";

	public const string ANIM_TAUNT2 = "Taunt02";

	public const string ANIM_UNSTOPPABLE_01 = "Fly";

	public const string ANIM_UNSTOPPABLE_02 = "Win03";

	/// <summary>
	/// This value is not read anywhere in this class.
	/// </summary>
	public const float ANIM_UNSTOPPABLE_DELAY = 7f;

	/// <summary>
	/// Prefer setting this through pPlayerId. Writing the field directly skips the UI binding and
	/// layer lookup that the setter performs.
	/// </summary>
	public uint mPlayerId;

	public Vehicle.SurfaceParticle _SurfaceParticles;

	public Vehicle.BodyParticles _BodyParticles;

	protected int mCoinsCollected;

	/// <summary>
	/// Restart sets this to 1, not 0, so during a race it holds the lap currently being driven.
	/// With 3 laps, the HUD reads "1/3" at the start.
	/// </summary>
	protected int mLapsCompleted;

	protected int mLapNodeCount;

	protected int mNumCheckPointsReached;

	/// <summary>
	/// This is the index of the checkpoint the kart must hit next. It wraps to 0 after the last one
	/// (see OnReachCheckPoint).
	/// </summary>
	protected int mNextExpectedCheckPoint;

	protected int mGameCompletionOrder;

	/// <summary>
	/// This holds the layer index returned by LayerMask.NameToLayer for "Player&lt;id&gt;Only", not
	/// a bit mask. It is -1 if no such layer exists.
	/// </summary>
	protected int mThisPlayerOnlyMask;

	protected bool mIsEliminated;

	protected bool mIsOutOfWorld;

	/// <summary>
	/// This is set once a react clip has been replayed backwards in OnAnimEvent. Only
	/// OnPositionIncrease clears it.
	/// </summary>
	protected bool mAnimReveresed;

	/// <summary>
	/// This is true while a one-shot react clip is running. OnPositionDecrease refuses to start
	/// BangCar while it is set.
	/// </summary>
	protected bool mIsPlayingReactAnim;

	protected bool mIsBoostEnable;

	protected bool mTextFlickeringStarted;

	protected bool mPowerupBeingStolen;

	protected Vehicle.Type mType = Vehicle.Type.END;

	public bool _GameCompleted;

	protected float mRaceTime;

	protected float mLapTime;

	protected float mTimeRemaining;

	protected float mAnimTime;

	protected UiGameInstance mUiGameInstance;

	protected int mPosition;

	protected int mNumWayPointsCovered;

	protected int mLastWayPointIndex;

	protected bool mStopMove;

	/// <summary>
	/// This is the last clip requested. The PlayAnimation overloads skip a request for the clip
	/// already current, so code that must restart the same clip clears this to empty first.
	/// </summary>
	protected string mCurrentAnim = string.Empty;

	protected PowerupManager mPowerupManager;

	protected PowerupType mCurrentPowerUpOnMe = PowerupType.NONE;

	protected Vector3 mStopPosition;

	protected AvAvatar mAnimation;

	protected SpeedyLines mSpeedyLines;

	protected StealPowerup mStealPowerup;

	protected bool mIsSurfaceParticlePlaying;

	protected GameObject mDriver;

	protected ObResetEffect mResetEffect;

	protected CarCamera mCamera;

	protected CarController mCarController;

	protected KartType mKartType = KartType.END;

	protected Characters mCharacter = Characters.END;

	protected Pet mPet;

	/// <summary>
	/// This is an index into LevelManager.pActiveCars, not a player ID. Restart sets it to -1.
	/// </summary>
	protected int mSpectatingPlayerID;

	protected int mCurrentPathID;

	protected int mCharacterIndex;

	/// <summary>
	/// This picks the numbered win or lose clip: 1 to 9 after OnWin, 1 to 10 after OnLoose. Index 8
	/// (win) brings the cup prop, 5 and 6 (lose) bring the hammer, and 6 also brings the halo.
	/// </summary>
	protected int mAchivementAnimationIdx;

	protected GameObject mHammerObject;

	protected GameObject mCupObject;

	protected GameObject mHaloObject;

	protected bool mRaceWin;

	protected float mFlashScreen;

	/// <summary>
	/// Two of the five entries are empty. A random pick therefore yields no reaction two times in
	/// five, because OnPositionIncrease skips empty names.
	/// </summary>
	private string[] mReactLeftAnims = new string[]
	{
		string.Empty,
		string.Empty,
		"Wave",
		"ReactLeftLook",
		"Taunt02"
	};

	private string[] mReactRightAnims = new string[]
	{
		string.Empty,
		string.Empty,
		"Wave",
		"ReactRightLook",
		"Taunt02"
	};

	/// <summary>
	/// There are seven static slots shared by every Vehicle and indexed by pPlayerId, so player IDs
	/// must stay below 7 in grand prix code. Each PersistInt defaults to -1 until written.
	/// </summary>
	protected static PersistInt[] mGrandPrixKarts = new PersistInt[]
	{
		new PersistInt("Fu_Grand_Kart_00", -1),
		new PersistInt("Fu_Grand_Kart_01", -1),
		new PersistInt("Fu_Grand_Kart_02", -1),
		new PersistInt("Fu_Grand_Kart_03", -1),
		new PersistInt("Fu_Grand_Kart_04", -1),
		new PersistInt("Fu_Grand_Kart_05", -1),
		new PersistInt("Fu_Grand_Kart_06", -1)
	};

	protected static PersistInt[] mGrandPrixVehicleType = new PersistInt[]
	{
		new PersistInt("Fu_Grand_Veh_00", -1),
		new PersistInt("Fu_Grand_Veh_01", -1),
		new PersistInt("Fu_Grand_Veh_02", -1),
		new PersistInt("Fu_Grand_Veh_03", -1),
		new PersistInt("Fu_Grand_Veh_04", -1),
		new PersistInt("Fu_Grand_Veh_05", -1),
		new PersistInt("Fu_Grand_Veh_06", -1)
	};

	protected static PersistInt[] mGrandPrixCharacter = new PersistInt[]
	{
		new PersistInt("Fu_Grand_Char_00", -1),
		new PersistInt("Fu_Grand_Char_01", -1),
		new PersistInt("Fu_Grand_Char_02", -1),
		new PersistInt("Fu_Grand_Char_03", -1),
		new PersistInt("Fu_Grand_Char_04", -1),
		new PersistInt("Fu_Grand_Char_05", -1),
		new PersistInt("Fu_Grand_Char_06", -1)
	};

	/// <summary>
	/// This holds accumulated grand prix points per player slot. InitGrandPrix zeroes it at the
	/// first race, and SetGrandPrixPoints adds to it.
	/// </summary>
	protected static PersistInt[] mGrandPrixAccumPoint = new PersistInt[]
	{
		new PersistInt("Fu_Grand_Pts_00", -1),
		new PersistInt("Fu_Grand_Pts_01", -1),
		new PersistInt("Fu_Grand_Pts_02", -1),
		new PersistInt("Fu_Grand_Pts_03", -1),
		new PersistInt("Fu_Grand_Pts_04", -1),
		new PersistInt("Fu_Grand_Pts_05", -1),
		new PersistInt("Fu_Grand_Pts_06", -1)
	};

	public GameObject pHammerObject
	{
		get
		{
			return this.mHammerObject;
		}
	}

	public GameObject pCupObject
	{
		get
		{
			return this.mCupObject;
		}
	}

	public bool pRaceWin
	{
		get
		{
			return this.mRaceWin;
		}
	}

	public uint pPlayerId
	{
		get
		{
			return this.mPlayerId;
		}
		// Setting the ID also binds this vehicle to the UI instance with the same index, if one
		// exists, and seeds its lap, checkpoint and time text. For example, ID 1 looks up the
		// layer "Player1Only" and UI slot 1. An ID at or past the UI array length leaves
		// mUiGameInstance unchanged.
		set
		{
			this.mPlayerId = value;
			this.mThisPlayerOnlyMask = LayerMask.NameToLayer("Player" + this.mPlayerId + "Only");
			if (GameManager.pInstance != null && this.mPlayerId < (uint)GameManager.pInstance.pUiGameInstance.Length)
			{
				this.mUiGameInstance = GameManager.pInstance.pUiGameInstance[(int)this.mPlayerId];
				if (this.mUiGameInstance != null)
				{
					this.mUiGameInstance.SetLap(this.mLapsCompleted + "/" + LevelManager.pNumLaps);
					this.mUiGameInstance.SetCheckPost(this.mNumCheckPointsReached + "/" + GameManager.pLevelManager.pNumCheckPosts);
					this.mUiGameInstance.SetTime("00:00");
				}
			}
		}
	}

	public PowerupManager pPowerupManager
	{
		get
		{
			return this.mPowerupManager;
		}
		set
		{
			this.mPowerupManager = value;
		}
	}

	public bool pStopMove
	{
		get
		{
			return this.mStopMove;
		}
		set
		{
			this.mStopMove = value;
		}
	}

	public bool pIsEliminated
	{
		get
		{
			return this.mIsEliminated;
		}
		set
		{
			this.mIsEliminated = value;
		}
	}

	public int pPosition
	{
		get
		{
			return this.mPosition;
		}
		// With a UI attached, the HUD is only told about a real change, which avoids redundant
		// SetPosition calls every time the ranking is recomputed. Without a UI, the value is
		// stored as is.
		set
		{
			if (this.mUiGameInstance != null)
			{
				if (this.mPosition != value)
				{
					this.mPosition = value;
					this.mUiGameInstance.SetPosition(this.mPosition);
				}
			}
			else
			{
				this.mPosition = value;
			}
		}
	}

	public int pCoinsCollected
	{
		get
		{
			return this.mCoinsCollected;
		}
		set
		{
			this.mCoinsCollected = value;
		}
	}

	public int pLapsCompleted
	{
		get
		{
			return this.mLapsCompleted;
		}
		set
		{
			this.mLapsCompleted = value;
		}
	}

	public bool pGameCompleted
	{
		get
		{
			return this._GameCompleted;
		}
		set
		{
			this._GameCompleted = value;
		}
	}

	public float pRaceTime
	{
		get
		{
			return this.mRaceTime;
		}
		set
		{
			this.mRaceTime = value;
		}
	}

	public float pLapTime
	{
		get
		{
			return this.mLapTime;
		}
		set
		{
			this.mLapTime = value;
		}
	}

	public float pTimeRemaining
	{
		get
		{
			return this.mTimeRemaining;
		}
		set
		{
			this.mTimeRemaining = value;
		}
	}

	public int pNumWayPointsCovered
	{
		get
		{
			return this.mNumWayPointsCovered;
		}
		set
		{
			this.mNumWayPointsCovered = value;
		}
	}

	public PowerupType pCurrentPowerUpOnMe
	{
		get
		{
			return this.mCurrentPowerUpOnMe;
		}
		set
		{
			this.mCurrentPowerUpOnMe = value;
		}
	}

	public Vehicle.Type pType
	{
		get
		{
			return this.mType;
		}
	}

	/// <summary>
	/// This needs mResetEffect to be assigned; the getter does not check it for null.
	/// </summary>
	public bool pIsResetting
	{
		get
		{
			return this.mResetEffect.enabled;
		}
	}

	public int pThisPlayerOnlyMask
	{
		get
		{
			return this.mThisPlayerOnlyMask;
		}
	}

	public UiGameInstance pUiGameInstance
	{
		get
		{
			return this.mUiGameInstance;
		}
		set
		{
			this.mUiGameInstance = value;
		}
	}

	public CarCamera pCamera
	{
		get
		{
			return this.mCamera;
		}
	}

	public int pCurrentPathID
	{
		get
		{
			return this.mCurrentPathID;
		}
		set
		{
			this.mCurrentPathID = value;
		}
	}

	public Characters pCharacter
	{
		get
		{
			return this.mCharacter;
		}
		// The setter keeps mCharacterIndex equal to the enum's integer value, so pCharacterIndex
		// never lags behind pCharacter.
		set
		{
			this.mCharacter = value;
			this.mCharacterIndex = (int)this.mCharacter;
		}
	}

	public int pCharacterIndex
	{
		get
		{
			return this.mCharacterIndex;
		}
	}

	public KartType pKartType
	{
		get
		{
			return this.mKartType;
		}
		set
		{
			this.mKartType = value;
		}
	}

	public int pGameCompletionOrder
	{
		get
		{
			return this.mGameCompletionOrder;
		}
		set
		{
			this.mGameCompletionOrder = value;
		}
	}

	public int pSpectatingPlayerID
	{
		get
		{
			return this.mSpectatingPlayerID;
		}
		set
		{
			this.mSpectatingPlayerID = value;
		}
	}

	public Vector3 pStopPosition
	{
		get
		{
			return this.mStopPosition;
		}
		set
		{
			this.mStopPosition = value;
		}
	}

	public CarController pCarController
	{
		get
		{
			return this.mCarController;
		}
	}

	public int pNumCheckPointsReached
	{
		get
		{
			return this.mNumCheckPointsReached;
		}
	}

	public int pNextExpectedCheckPoint
	{
		get
		{
			return this.mNextExpectedCheckPoint;
		}
	}

	public GameObject pDriver
	{
		get
		{
			return this.mDriver;
		}
	}

	public bool pPowerupBeingStolen
	{
		get
		{
			return this.mPowerupBeingStolen;
		}
		set
		{
			this.mPowerupBeingStolen = value;
		}
	}

	public float pFlashScreen
	{
		get
		{
			return this.mFlashScreen;
		}
		set
		{
			this.mFlashScreen = value;
		}
	}

	/// <summary>
	/// This must run after pPlayerId is set if the medal and item text should be seeded, because it
	/// only touches the UI when mUiGameInstance is already bound.
	/// </summary>
	public virtual void Init()
	{
		this.mLastWayPointIndex = -1;
		this.mNumWayPointsCovered = 0;
		this.mAnimation = (AvAvatar)base.gameObject.GetComponent(typeof(AvAvatar));
		if (this.mAnimation == null)
		{
			Debug.LogError("Missing AvAvatar script on Kart prefab");
		}
		this.EnableSpeedyLines(false);
		this.SetupAnimEvents();
		this.mCarController = (CarController)base.gameObject.GetComponent(typeof(CarController));
		Transform driver = GameUtilities.FindChildRecursively(base.transform, "Driver");
		if (driver != null)
		{
			this.mDriver = driver.gameObject;
		}
		UtDebug.Assert(this.mDriver != null, " Driver is missing from kart: " + this.mKartType);
		// The three names differ, so each passes the mCurrentAnim check and reaches
		// AvAvatar.PlayAnim in turn. Idle is issued last and remains the current clip.
		this.PlayAnimation("TurnLeftStart", WrapMode.Loop, 0.4f, 1f);
		this.PlayAnimation("TurnRightStart", WrapMode.Loop, 0.4f, 1f);
		this.PlayAnimation("Idle", WrapMode.Loop);
		if (this.mUiGameInstance != null)
		{
			this.mUiGameInstance.SetCollectedItemCount("00");
			this.mUiGameInstance.UpdateMedal(Medal.BRONZE, UiScores.GetRequiredScore(Medal.BRONZE));
		}
	}

	/// <summary>
	/// The roster is recorded only for the first race of a grand prix (pGrandPrixIdx 0), which also
	/// resets this player's points to 0. Later races in the series read the roster back through
	/// GetKartAt, GetCharacterAt and GetVehicleTypeAt.
	/// </summary>
	public void InitGrandPrix()
	{
		if (UiGrandPrix.pGrandPrixIdx == 0 && GameManager.pGameMode == GameModes.GRAND_PRIX)
		{
			Vehicle.mGrandPrixKarts[(int)this.pPlayerId].pValue = (int)this.mKartType;
			Vehicle.mGrandPrixVehicleType[(int)this.pPlayerId].pValue = (int)this.pType;
			Vehicle.mGrandPrixCharacter[(int)this.pPlayerId].pValue = (int)this.mCharacter;
			Vehicle.mGrandPrixAccumPoint[(int)this.pPlayerId].pValue = 0;
		}
	}

	/// <summary>
	/// A powerup is fired only while no powerup effect is currently applied to this kart and the
	/// kart is inside the world. Firing also releases mStopMove.
	/// </summary>
	public virtual void UsePowerup()
	{
		if (this.pCurrentPowerUpOnMe == PowerupType.NONE && !this.mIsOutOfWorld)
		{
			this.mStopMove = false;
			this.mPowerupManager.Use(base.transform);
		}
	}

	public virtual void OnPowerupUsed()
	{
		if (this.mUiGameInstance != null)
		{
			this.mUiGameInstance.PlayPowerup(this.mPowerupManager.pCurrentPowerupType);
		}
	}

	/// <summary>
	/// This is called each time the kart crosses the lap line. It is ignored once the game is
	/// completed and in collection races, where coins rather than laps end the race.
	/// </summary>
	public virtual void LapCompleted()
	{
		if (this.pGameCompleted)
		{
			return;
		}
		if (GameManager.pGameMode == GameModes.COLLECTION_RACE)
		{
			return;
		}
		if (this.pType == Vehicle.Type.USER && SoundManager.pInstance != null)
		{
			SoundManager.pInstance.PlayLapCompletionVO();
			// The count is taken before the increment. With 3 laps, crossing while on lap 1 gives
			// num 2 and announces 1 lap left; on lap 3, num is 0 and nothing is announced.
			int num = LevelManager.pNumLaps - this.mLapsCompleted;
			if (num >= 1)
			{
				SoundManager.pInstance.PlayLapsLeft(this.pPlayerId, num - 1);
			}
		}
		this.mLapsCompleted++;
		if (GameManager.pGameMode == GameModes.SURVIVAL && GameManager.pInstance != null)
		{
			GameManager.pLevelManager.OnLapComplete();
		}
		// Going past the lap total ends the race. With 3 laps, the counter reaching 4 triggers
		// completion and is clamped back to 3, so the HUD never shows "4/3". OnGameComplete runs
		// before LevelManager.OnGameComplete, so the win or lose animation is already chosen by
		// then.
		if (this.mLapsCompleted > LevelManager.pNumLaps)
		{
			this.OnGameComplete();
			if (this.mCarController != null)
			{
				this.pCarController.enabled = false;
			}
			this.mLapsCompleted = LevelManager.pNumLaps;
			if (GameManager.pInstance != null)
			{
				GameManager.pLevelManager.OnGameComplete(this);
				this.mPowerupManager.RemoveAllActive();
				this.mPowerupManager.RemoveAll();
				if (this.mUiGameInstance != null)
				{
					this.mUiGameInstance.HideAll();
					this.mUiGameInstance.ShowFinishedMessage(true);
				}
			}
		}
		else if (this.mLapsCompleted == LevelManager.pNumLaps)
		{
			this.ShowPet(Pet.State.FINAL_LAP);
			base.StartCoroutine("HidePetAfterDelay", 2f);
		}
		// The finishing crossing has already set _GameCompleted, so its lap time is not flashed
		// over the finish message.
		if (this.mUiGameInstance != null && this.mLapsCompleted <= LevelManager.pNumLaps && !this.pGameCompleted)
		{
			this.mUiGameInstance.SetText("Lap Time\n" + GameUtilities.TimeFormat(this.mLapTime), true);
			this.mUiGameInstance.FadeOut(this.mUiGameInstance.pTxtMessage, 1.5f, 2f);
		}
		// The lap timer restarts here for the next lap. The lap text is skipped in time attack
		// mode, where the HUD shows checkpoints instead.
		this.mLapTime = 0f;
		if (this.mUiGameInstance != null && GameManager.pGameMode != GameModes.TIMEATTACK)
		{
			this.mUiGameInstance.SetLap(this.mLapsCompleted + "/" + LevelManager.pNumLaps);
		}
	}

	public virtual void OnCollectiblePickup(ObPickups.Type type)
	{
		if (this._GameCompleted)
		{
			return;
		}
		if (type == ObPickups.Type.JSCOIN)
		{
			this.pCoinsCollected++;
			if (GameManager.pGameMode == GameModes.COLLECTION_RACE)
			{
				if (this.mUiGameInstance != null)
				{
					// The HUD shows the next medal tier still to be earned, not the current one.
					// For example, holding bronze with a silver requirement of 20 and 12 coins
					// displays silver with 8 to go. Gold stays gold.
					Medal medal = UiScores.GetMedal(this);
					if (medal == Medal.NONE)
					{
						medal = Medal.BRONZE;
					}
					else if (medal == Medal.BRONZE)
					{
						medal = Medal.SILVER;
					}
					else if (medal == Medal.SILVER)
					{
						medal = Medal.GOLD;
					}
					int num = UiScores.GetRequiredScore(medal) - this.pCoinsCollected;
					this.mUiGameInstance.UpdateMedal(medal, num);
					this.mUiGameInstance.SetCollectedItemCount(GameUtilities.FormatCount(this.pCoinsCollected));
				}
				// In collection races, reaching the gold requirement ends the race immediately for
				// this kart.
				if (this.pCoinsCollected >= UiScores.GetRequiredScore(Medal.GOLD))
				{
					GameManager.pLevelManager.OnGameComplete(this);
					this.OnGameComplete();
					if (this.mUiGameInstance != null)
					{
						this.mUiGameInstance.HideAll();
						this.mUiGameInstance.ShowFinishedMessage(true);
					}
				}
			}
		}
		else if (type == ObPickups.Type.POWERUP)
		{
			// A powerup box is ignored while this kart's powerup is being stolen or while a
			// powerup effect is on it.
			if (!this.mPowerupBeingStolen && this.pCurrentPowerUpOnMe == PowerupType.NONE && this.pPowerupManager != null)
			{
				// For a user with a HUD, a random-powerup animation plays first and the real
				// powerup is granted 2 seconds later by OnPickupPowerup through the Scheduler. AI
				// karts and HUD-less users get it at once, with their race position passed to
				// AddPowerup.
				if (this.pType == Vehicle.Type.USER && this.mUiGameInstance != null)
				{
					this.mUiGameInstance.ShowRandomPowerupAnim(true, false);
					Scheduler.pInstance.Schedule(2f, new FUNC0(this.OnPickupPowerup), 1);
				}
				else
				{
					this.pPowerupManager.AddPowerup(this.pPosition);
				}
			}
		}
	}

	/// <summary>
	/// This is the Scheduler callback from OnCollectiblePickup. It adds the powerup first so that
	/// the HUD can show the type that was actually granted.
	/// </summary>
	public void OnPickupPowerup()
	{
		this.mPowerupManager.AddPowerup(this.pPosition);
		if (this.mUiGameInstance != null)
		{
			if (SoundManager.pInstance != null && this.pType == Vehicle.Type.USER)
			{
				SoundManager.pInstance.PlayGameplaySound(SoundType.POWERUP_USE, this.pPlayerId);
			}
			this.mUiGameInstance.ShowRandomPowerupAnim(false, false);
			this.mUiGameInstance.PlayPowerup(this.mPowerupManager.pCurrentPowerupType);
		}
	}

	/// <summary>
	/// Restart leaves the kart frozen (kinematic, sleeping, component disabled, mStopMove set).
	/// This method then undoes exactly those settings so that the race can begin.
	/// </summary>
	public virtual void StartGame()
	{
		this.Restart();
		this.mStopMove = false;
		base.rigidbody.isKinematic = false;
		base.rigidbody.WakeUp();
		base.rigidbody.detectCollisions = true;
		base.enabled = true;
		if (this.mUiGameInstance != null)
		{
			this.mUiGameInstance.SetText(string.Empty, false);
		}
	}

	/// <summary>
	/// This returns the kart to its pre-race state. Lap count becomes 1, counters and times become
	/// 0, powerups are cleared, the kart is idle and tracked by its camera, and the body is frozen.
	/// It can run any number of times between races.
	/// </summary>
	public virtual void Restart()
	{
		this.mAnimTime = 0f;
		this.mLapNodeCount = 0;
		this.mAnimation.StopAnimationEvent();
		if (this.mPowerupManager != null)
		{
			this.mPowerupManager.RemoveAll();
			this.mPowerupManager.RemoveAllActive();
			if (this.mUiGameInstance != null)
			{
				this.mUiGameInstance.PlayPowerup(this.mPowerupManager.pCurrentPowerupType);
				this.mUiGameInstance.HideAll();
				this.mUiGameInstance.SetCollectedItemCount("00");
				this.mUiGameInstance.UpdateMedal(Medal.BRONZE, UiScores.GetRequiredScore(Medal.BRONZE));
				this.mUiGameInstance.ShowFinishedMessage(false);
			}
		}
		if (this.mResetEffect != null && this.mResetEffect.enabled)
		{
			ObResetEffect obResetEffect = (ObResetEffect)base.GetComponent(typeof(ObResetEffect));
			if (obResetEffect != null)
			{
				obResetEffect.Stop();
			}
			obResetEffect.enabled = false;
		}
		// Reactivating the whole hierarchy undoes the deactivation done by OnEliminated. The
		// hammer and cup props are then hidden again, because that activation would have turned
		// them on.
		base.gameObject.SetActiveRecursively(true);
		if (this.mHammerObject != null)
		{
			this.mHammerObject.SetActiveRecursively(false);
		}
		if (this.mCupObject != null)
		{
			this.mCupObject.SetActiveRecursively(false);
		}
		this.mSpectatingPlayerID = -1;
		this.mCoinsCollected = 0;
		this.mLapsCompleted = 1;
		this.mPosition = 0;
		this.mNumCheckPointsReached = 0;
		this.mNextExpectedCheckPoint = 0;
		this.mRaceTime = 0f;
		this.mLapTime = 0f;
		this.mIsEliminated = false;
		this._GameCompleted = false;
		this.mCurrentPowerUpOnMe = PowerupType.NONE;
		// Velocity is zeroed only while the body is still dynamic, before it is made kinematic and
		// put to sleep.
		if (!base.rigidbody.isKinematic)
		{
			base.rigidbody.velocity = Vector3.zero;
		}
		base.rigidbody.isKinematic = true;
		base.rigidbody.Sleep();
		base.rigidbody.detectCollisions = true;
		this.mStopMove = true;
		base.enabled = false;
		this.mNumWayPointsCovered = 0;
		this.EnableSpeedyLines(false);
		this.mIsOutOfWorld = false;
		this.mGameCompletionOrder = 0;
		this.mTextFlickeringStarted = false;
		this.mPowerupBeingStolen = false;
		if (this.mStealPowerup != null)
		{
			this.mStealPowerup.DeActivate();
		}
		this.PlayAnimation("Idle", WrapMode.Loop);
		if (this.mCamera != null)
		{
			this.mCamera.enabled = true;
			this.mCamera.transform.parent = base.transform;
			this.mCamera.pState = CarCamera.State.TRACK;
		}
		this.HidePet();
		base.StopCoroutine("OnPickupPowerup");
		if (this.mCarController != null)
		{
			this.mCarController.enabled = true;
		}
		if (this.mUiGameInstance != null)
		{
			this.mUiGameInstance.SetText(string.Empty, false);
			this.mUiGameInstance.ShowEliminatedMessage(false);
			// Only the counter that fits the mode is refreshed: checkpoints for time attack, laps
			// for lap-based modes. Other modes leave both texts alone.
			switch (GameManager.pGameMode)
			{
			case GameModes.TIMEATTACK:
				this.mUiGameInstance.SetCheckPost(this.mNumCheckPointsReached + "/" + GameManager.pLevelManager.pNumCheckPosts);
				break;
			case GameModes.SINGLERACE:
			case GameModes.SURVIVAL:
			case GameModes.GRAND_PRIX:
				this.mUiGameInstance.SetLap(this.mLapsCompleted + "/" + LevelManager.pNumLaps);
				break;
			}
		}
		if (ParticleManager.pInstance != null && this.pType == Vehicle.Type.USER)
		{
			ParticleManager.pInstance.PlayParticle(ParticleManager.ParticleFor.CONFETTI, Vector3.up * 5000f, (int)this.mPlayerId, 0f, null);
		}
	}

	/// <summary>
	/// The body is stopped and frozen, and held powerups are cleared only when the manager has a
	/// powerup list. The HUD shows the eliminated message only if pIsEliminated is already true,
	/// which is why OnEliminated sets it before calling this.
	/// </summary>
	public virtual void StopGame(bool inLapComplete)
	{
		this.EnableSpeedyLines(false);
		base.enabled = false;
		base.rigidbody.velocity = Vector3.zero;
		base.rigidbody.Sleep();
		base.rigidbody.isKinematic = true;
		if (this.mUiGameInstance != null)
		{
			this.mUiGameInstance.HideAll();
			this.mUiGameInstance.ShowEliminatedMessage(this.pIsEliminated);
		}
		if (this.mPowerupManager != null && this.mPowerupManager.pPowerups != null)
		{
			this.mPowerupManager.RemoveAll();
			this.mPowerupManager.RemoveAllActive();
		}
	}

	/// <summary>
	/// A checkpoint counts only if it is the one expected next. Any other ID is logged and ignored,
	/// so checkpoints cannot be skipped or taken twice in a row. A valid hit adds graceTime to
	/// mTimeRemaining.
	/// </summary>
	public virtual void OnReachCheckPoint(float graceTime, int checkPointID)
	{
		if (this.mNextExpectedCheckPoint == checkPointID)
		{
			if (SoundManager.pInstance != null && this.pType == Vehicle.Type.USER)
			{
				SoundManager.pInstance.PlayCheckPointVO();
			}
			if (this.mUiGameInstance != null)
			{
				this.mUiGameInstance.StopFlicker(this.mUiGameInstance.pHurryUp);
			}
			this.mTimeRemaining += graceTime;
			this.mNumCheckPointsReached++;
			this.mNextExpectedCheckPoint++;
			// The next index wraps around the course. With 4 checkpoints, hitting index 3 moves
			// the expectation to 4, which wraps to 0.
			int numCheckPoints = GameManager.pLevelManager.GetNumCheckPoints();
			if (this.mNextExpectedCheckPoint >= numCheckPoints)
			{
				this.mNextExpectedCheckPoint -= numCheckPoints;
			}
			if (GameManager.pGameMode == GameModes.TIMEATTACK && this.mUiGameInstance != null)
			{
				Medal medal = UiScores.GetMedal(this);
				if (medal == Medal.NONE)
				{
					medal = Medal.BRONZE;
				}
				else if (medal == Medal.BRONZE)
				{
					medal = Medal.SILVER;
				}
				else if (medal == Medal.SILVER)
				{
					medal = Medal.GOLD;
				}
				// As with coins, this shows the next medal tier and how many more checkpoints it
				// needs.
				int num = UiScores.GetRequiredScore(medal) - this.mNumCheckPointsReached;
				this.mUiGameInstance.UpdateMedal(medal, num);
				this.mUiGameInstance.SetCheckPost(this.mNumCheckPointsReached + "/" + GameManager.pLevelManager.pNumCheckPosts);
				this.mUiGameInstance.SetText("+" + GameUtilities.TimeFormat(graceTime), true);
				this.mUiGameInstance.FadeOut(this.mUiGameInstance.pTxtMessage, 1.5f, 2f);
			}
			// Once the total reached meets the level's checkpoint count, the count is clamped and
			// the level manager ends the game. Otherwise only the next expected checkpoint is
			// enabled.
			if (GameManager.pInstance != null && this.mNumCheckPointsReached >= GameManager.pLevelManager.pNumCheckPosts)
			{
				Debug.LogError("Passed through all check posts : " + GameManager.pLevelManager.pNumCheckPosts);
				this.mNumCheckPointsReached = GameManager.pLevelManager.pNumCheckPosts;
				GameManager.pLevelManager.OnGameComplete(this);
			}
			else
			{
				GameManager.pLevelManager.EnableNextCheckPoint(this.mNextExpectedCheckPoint);
			}
		}
		else
		{
			Debug.LogError(string.Concat(new object[]
			{
				"Passed through : ",
				checkPointID,
				" but was expecting : ",
				this.mNextExpectedCheckPoint
			}));
		}
	}

	/// <summary>
	/// The kart is removed from play, but its player is kept watching. After the whole hierarchy is
	/// deactivated, the root object, the camera object and the car controller are switched back on
	/// when a camera exists.
	/// </summary>
	public virtual void OnEliminated()
	{
		this.mIsEliminated = true;
		this.StopGame(false);
		base.enabled = false;
		base.rigidbody.detectCollisions = false;
		base.gameObject.SetActiveRecursively(false);
		if (this.mCamera != null)
		{
			this.mCamera.enabled = true;
			this.mCamera.gameObject.active = true;
			if (this.mCarController != null)
			{
				this.mCarController.enabled = true;
			}
			base.gameObject.active = true;
		}
		// Spectating starts from this player's ID, so SpectateNextPlayer moves to the following
		// slot of pActiveCars.
		this.mSpectatingPlayerID = (int)this.mPlayerId;
		this.SpectateNextPlayer();
		if (this.mUiGameInstance != null)
		{
			this.mUiGameInstance.ShowEliminatedMessage(true);
		}
	}

	/// <summary>
	/// This plays from the given time with ClampForever and zero speed. It always updates
	/// mCurrentAnim, even when the clip is already current.
	/// </summary>
	public void PlayAnimationFrame(string anim, float time)
	{
		if (this.mAnimation == null)
		{
			return;
		}
		this.mCurrentAnim = anim;
		this.mAnimation.PlayAnim(anim, time, 0.2f, WrapMode.ClampForever, 0f);
	}

	/// <summary>
	/// This is the only overload that also checks that the driver has a clip by this name, so
	/// requests for missing clips are dropped silently. It plays at speed 1 with a 0.2 second fade.
	/// </summary>
	public void PlayAnimation(string anim, WrapMode mode)
	{
		if (this.mAnimation == null)
		{
			return;
		}
		if (this.mDriver == null || this.mDriver.animation[anim] == null)
		{
			return;
		}
		if (this.mCurrentAnim != anim)
		{
			this.mCurrentAnim = anim;
			this.mAnimation.PlayAnim(anim, 0f, 0.2f, mode, 1f);
		}
	}

	/// <summary>
	/// A negative speed plays the clip backwards. OnAnimEvent uses -1 to rewind a react clip.
	/// </summary>
	public void PlayAnimation(string anim, WrapMode mode, float speed)
	{
		if (this.mAnimation == null)
		{
			return;
		}
		if (this.mCurrentAnim != anim)
		{
			this.mCurrentAnim = anim;
			this.mAnimation.PlayAnim(anim, 0f, 0.2f, mode, speed);
		}
	}

	public void PlayAnimation(string inAnim, WrapMode inMode, float inFadelength, float inSpeed)
	{
		if (this.mAnimation == null)
		{
			return;
		}
		if (this.mCurrentAnim != inAnim)
		{
			this.mCurrentAnim = inAnim;
			this.mAnimation.PlayAnim(inAnim, 0f, inFadelength, inMode, inSpeed);
		}
	}

	/// <summary>
	/// This returns true once the current clip's normalized time passes 1, meaning more than one
	/// full play. It returns false if the driver or the clip is missing.
	/// </summary>
	protected bool IsCurrentAnimationEnded()
	{
		return !(this.mDriver == null) && !(this.mDriver.animation[this.mCurrentAnim] == null) && this.mDriver.animation[this.mCurrentAnim].normalizedTime > 1f;
	}

	/// <summary>
	/// This assumes a UI instance is bound and dereferences it without a check.
	/// </summary>
	public virtual void DebugTest()
	{
		this.pUiGameInstance.SetTextPlayerEliminated("Eliminated : XXXXXXXXXXXXX", true);
		this.pUiGameInstance.FadeOut(this.pUiGameInstance.pTxtEliminationMessage, 1.5f, 2f);
		this.mUiGameInstance.SetText("Lap Time\n" + GameUtilities.TimeFormat(this.mLapTime), true);
		this.mUiGameInstance.FadeOut(this.mUiGameInstance.pTxtMessage, 1.5f, 2f);
	}

	public void EnableSpeedyLines(bool isEnabled)
	{
		if (this.mSpeedyLines != null)
		{
			this.mSpeedyLines.Activate(isEnabled);
		}
	}

	/// <summary>
	/// Nothing is shown while the kart is out of the world or has no pet.
	/// </summary>
	public void ShowPet(Pet.State type)
	{
		if (this.mPet == null || this.mIsOutOfWorld)
		{
			return;
		}
		this.mPet.Show(type);
	}

	public void HidePet()
	{
		if (this.mPet == null)
		{
			return;
		}
		this.mPet.Hide();
	}

	/// <summary>
	/// This is started by name from LapCompleted, so it can also be stopped by name.
	/// </summary>
	public IEnumerator HidePetAfterDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		this.HidePet();
		yield break;
	}

	/// <summary>
	/// A pet is created only once and only for user karts. It requires pCamera to be assigned,
	/// because the pet is given the camera's transform, and it is hidden until something calls
	/// ShowPet.
	/// </summary>
	protected void InitializePet()
	{
		if (this.pType == Vehicle.Type.USER && this.mPet == null)
		{
			if (PrefabManager.pInstance != null && PrefabManager.pInstance.pPet != null)
			{
				Transform petTransform = UnityEngine.Object.Instantiate(PrefabManager.pInstance.pPet) as Transform;
				this.mPet = (Pet)petTransform.GetComponent(typeof(Pet));
				this.mPet.pTarget = base.transform;
				this.mPet.pCamera = this.pCamera.transform;
				this.mPet.pLayer = this.mThisPlayerOnlyMask;
				this.HidePet();
			}
		}
	}

	/// <summary>
	/// For a user kart, this picks one of the 9 numbered celebrations. The jump variant plays
	/// clamped if the driver has it, and its ENDED event in OnAnimEvent then loops the matching Win
	/// clip; otherwise the Win clip loops directly. AI karts only record mRaceWin.
	/// </summary>
	public virtual void OnWin()
	{
		this.mRaceWin = true;
		if (this.pType == Vehicle.Type.USER)
		{
			Debug.LogError("OnWin");
			if (ParticleManager.pInstance != null)
			{
				ParticleManager.pInstance.PlayParticle(ParticleManager.ParticleFor.CONFETTI, base.transform.position + Vector3.up * 5f, (int)this.mPlayerId, 60f, null);
			}
			this.mCamera.pState = CarCamera.State.ORBIT;
			this.mAchivementAnimationIdx = UnityEngine.Random.Range(1, Vehicle.NUM_WIN_ANIM + 1);
			bool flag = false;
			if (this.mDriver != null)
			{
				flag = (this.mDriver.animation[this.GetAnimationString(this.mAchivementAnimationIdx, "JumpWin")] != null);
			}
			// Celebration 8 needs the cup, which is created once and reused. It is first placed
			// 3.15 units in front of the kart and 0.2 units up, with no parent, until the HOLDCUP
			// event moves it into the driver's hand.
			if (this.mAchivementAnimationIdx == 8 && this.mCupObject == null && PrefabManager.pInstance != null && PrefabManager.pInstance._Cup != null)
			{
				this.mCupObject = (UnityEngine.Object.Instantiate(PrefabManager.pInstance._Cup) as GameObject);
			}
			if (this.mHammerObject != null)
			{
				this.mHammerObject.SetActiveRecursively(false);
			}
			if (this.mCupObject != null)
			{
				if (this.mAchivementAnimationIdx == 8)
				{
					this.mCupObject.SetActiveRecursively(true);
					this.mCupObject.transform.parent = null;
					this.mCupObject.transform.position = base.transform.position + base.transform.forward * 3.15f + Vector3.up * 0.2f;
				}
				else
				{
					this.mCupObject.SetActiveRecursively(false);
				}
			}
			if (flag)
			{
				this.PlayAnimation(this.GetAnimationString(this.mAchivementAnimationIdx, "JumpWin"), WrapMode.ClampForever);
			}
			else
			{
				this.PlayAnimation(this.GetAnimationString(this.mAchivementAnimationIdx, "Win"), WrapMode.Loop);
			}
		}
	}

	/// <summary>
	/// This plays the generic Lose loop, then picks one of 10 numbered lose sequences. Because the
	/// numbered name differs from "Lose", the numbered clip replaces the generic one.
	/// </summary>
	public virtual void OnLoose()
	{
		this.mRaceWin = false;
		if (this.pType != Vehicle.Type.USER)
		{
			return;
		}
		if (this.mCamera != null)
		{
			this.mCamera.pState = CarCamera.State.ORBIT;
		}
		this.PlayAnimation("Lose", WrapMode.Loop);
		Debug.LogError("OnLoose");
		this.mAchivementAnimationIdx = UnityEngine.Random.Range(1, Vehicle.NUM_LOSE_ANIM + 1);
		bool flag = false;
		if (this.mDriver != null)
		{
			flag = (this.mDriver.animation[this.GetAnimationString(this.mAchivementAnimationIdx, "JumpLose")] != null);
		}
		// Sequences 5 and 6 use a hammer parented to the driver's jArmL02 bone and hidden at
		// first. Sequence 6 shows it at once, while sequence 5 shows it only when the jump clip
		// ends (see OnAnimEvent).
		if (this.mAchivementAnimationIdx == 5 || this.mAchivementAnimationIdx == 6)
		{
			if (this.mHammerObject == null && PrefabManager.pInstance != null && PrefabManager.pInstance._Hammer != null)
			{
				this.mHammerObject = (UnityEngine.Object.Instantiate(PrefabManager.pInstance._Hammer) as GameObject);
				this.mHammerObject.transform.parent = GameUtilities.FindChildRecursively(base.transform, "jArmL02");
				this.mHammerObject.transform.localPosition = new Vector3(0.4955f, -0.056123f, -0.3607355f);
				this.mHammerObject.transform.localEulerAngles = new Vector3(13.03162f, 268.5185f, 280.1028f);
				this.mHammerObject.SetActiveRecursively(false);
			}
		}
		// The halo exists only for sequence 6 and stays hidden until OnAnimEvent positions it
		// above the kart.
		if (this.mAchivementAnimationIdx == 6 && this.mHaloObject == null && PrefabManager.pInstance != null && PrefabManager.pInstance._Halo != null)
		{
			this.mHaloObject = (UnityEngine.Object.Instantiate(PrefabManager.pInstance._Halo) as GameObject);
			this.mHaloObject.SetActiveRecursively(false);
		}
		if (this.mAchivementAnimationIdx == 6 && this.mHammerObject != null)
		{
			this.mHammerObject.SetActiveRecursively(true);
		}
		if (this.mCupObject != null)
		{
			this.mCupObject.SetActiveRecursively(false);
		}
		if (flag)
		{
			this.PlayAnimation(this.GetAnimationString(this.mAchivementAnimationIdx, "JumpLose"), WrapMode.ClampForever);
		}
		else
		{
			UtDebug.LogWarning("Play animation: " + this.GetAnimationString(this.mAchivementAnimationIdx, "Lose"));
			this.PlayAnimation(this.GetAnimationString(this.mAchivementAnimationIdx, "Lose"), WrapMode.Loop);
		}
	}

	/// <summary>
	/// This reacts to overtaking another car. There is a 70% chance of a side-specific react clip
	/// picked from the list on the side where the overtaken car is, and a 30% chance of HitJoy.
	/// Counting the empty list entries, the odds are about 42% react clip, 30% HitJoy and 28% no
	/// reaction.
	/// </summary>
	public virtual void OnPositionIncrease(PhysCar overTook)
	{
		string text;
		if (UnityEngine.Random.Range(0f, 1f) < 0.7f)
		{
			if (GameUtilities.IsToRight(base.transform, overTook.transform))
			{
				text = this.mReactRightAnims[UnityEngine.Random.Range(0, this.mReactRightAnims.Length)];
			}
			else
			{
				text = this.mReactLeftAnims[UnityEngine.Random.Range(0, this.mReactLeftAnims.Length)];
			}
		}
		else
		{
			text = "HitJoy";
		}
		if (text.Length > 0)
		{
			this.PlayAnimation(text, WrapMode.Once);
			// Clearing this lets the ENDED event replay the react clip backwards once.
			this.mAnimReveresed = false;
			this.mIsPlayingReactAnim = true;
		}
	}

	/// <summary>
	/// Losing a place has a 40% chance of BangCar, but only when no react clip is running.
	/// Otherwise the driver returns to Idle and the react flag is cleared.
	/// </summary>
	public virtual void OnPositionDecrease()
	{
		if (UnityEngine.Random.Range(0f, 1f) > 0.6f && !this.mIsPlayingReactAnim)
		{
			this.PlayAnimation("BangCar", WrapMode.Once);
			this.mIsPlayingReactAnim = true;
		}
		else
		{
			this.PlayAnimation("Idle", WrapMode.Loop);
			this.mIsPlayingReactAnim = false;
		}
	}

	/// <summary>
	/// Each listed clip gets an ENDED event (ID 1) at 95% of its length. JumpWin08 also gets a
	/// HOLDCUP event (ID 0) at 78%, so the cup is gripped before that jump finishes. The loops
	/// cover JumpWin01 to 09 and JumpLose01 to 10.
	/// </summary>
	private void SetupAnimEvents()
	{
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "ReactRightLook", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "ReactLeftLook", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "Wave", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "StartSpeeding", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "SomerSault", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "Bounce", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "Bounce01", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "Land", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "Crash", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "CrashLookBack", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "BangCar", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "Taunt02", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "Fly", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "Win03", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "ReceiveHit", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", "HitJoy", 1, 0.95f);
		GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", this.GetAnimationString(8, "JumpWin"), 0, 0.78f);
		for (byte b = 1; b <= Vehicle.NUM_WIN_ANIM; b += 1)
		{
			GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", this.GetAnimationString((int)b, "JumpWin"), 1, 0.95f);
		}
		for (byte b2 = 1; b2 <= Vehicle.NUM_LOSE_ANIM; b2 += 1)
		{
			GameUtilities.RegisterAnimEvent(this.mAnimation, base.gameObject, "Driver", this.GetAnimationString((int)b2, "JumpLose"), 1, 0.95f);
		}
	}

	/// <summary>
	/// This is the receiver for the events registered in SetupAnimEvents. ENDED chains clips:
	/// StartSpeeding leads into the Booster loop, a react clip is first replayed backwards once,
	/// and jump clips hand over to their looping Win or Lose partner. HOLDCUP moves the cup into
	/// the driver's hand.
	/// </summary>
	private void OnAnimEvent(AvAvatarAnimEvent inEvent)
	{
		Vehicle.AnimEventID id = (Vehicle.AnimEventID)inEvent.mData._ID;
		string animation = inEvent._Animation;
		if (id == Vehicle.AnimEventID.ENDED)
		{
			if (inEvent._Animation == "StartSpeeding")
			{
				this.PlayAnimation("Booster", WrapMode.Loop);
				this.mIsPlayingReactAnim = false;
			}
			else if (!this.mAnimReveresed)
			{
				this.mIsPlayingReactAnim = false;
				this.mAnimReveresed = true;
				// mCurrentAnim is cleared because the same clip name is requested again. Without
				// this, PlayAnimation would see it as already current and skip the reverse play.
				this.mCurrentAnim = string.Empty;
				this.PlayAnimation(animation, WrapMode.ClampForever, -1f);
			}
			else if (inEvent._Animation == "SomerSault" || inEvent._Animation == "Land" || inEvent._Animation == "Bounce" || inEvent._Animation == "Bounce01" || inEvent._Animation == "Crash" || inEvent._Animation == "BangCar" || inEvent._Animation == "Fly" || inEvent._Animation == "Win03" || inEvent._Animation == "ReceiveHit" || inEvent._Animation == "CrashLookBack" || inEvent._Animation == "HitJoy")
			{
				this.mIsPlayingReactAnim = false;
				if (this.mIsBoostEnable)
				{
					this.PlayAnimation(Vehicle.ANIM_START_SPEEDING, WrapMode.Once);
				}
			}
			// These checks run for every ENDED event, independent of the branch above. A JumpWinNN
			// or JumpLoseNN end therefore always starts the looping clip with the same index.
			if (inEvent._Animation.Contains("JumpWin"))
			{
				this.PlayAnimation(this.GetAnimationString(this.mAchivementAnimationIdx, "Win"), WrapMode.Loop);
			}
			if (inEvent._Animation.Contains("JumpLose"))
			{
				if (this.mAchivementAnimationIdx == 5 && this.mHammerObject != null)
				{
					this.mHammerObject.SetActiveRecursively(true);
				}
				this.PlayAnimation(this.GetAnimationString(this.mAchivementAnimationIdx, "Lose"), WrapMode.Loop);
			}
			else if (inEvent._Animation.Contains("Lose") && this.mAchivementAnimationIdx == 6 && this.mHaloObject != null)
			{
				this.mHaloObject.transform.position = base.transform.position + Vector3.up * 2f;
				this.mHaloObject.SetActiveRecursively(true);
			}
		}
		else if (id == Vehicle.AnimEventID.HOLDCUP)
		{
			// The cup is attached to the jArmL02 bone at a fixed local pose. This happens only
			// during celebration 8 and only if the cup exists.
			if (this.mAchivementAnimationIdx == 8 && this.mCupObject != null)
			{
				this.mCupObject.transform.parent = GameUtilities.FindChildRecursively(base.transform, "jArmL02");
				this.mCupObject.transform.localPosition = new Vector3(-0.0688f, 0.288f, -0.15f);
				this.mCupObject.transform.localEulerAngles = new Vector3(13.78f, 320.4245f, 294.68f);
				this.mCupObject.SetActiveRecursively(true);
			}
		}
		else
		{
			this.mIsPlayingReactAnim = false;
		}
	}

	/// <summary>
	/// This cycles forward through pActiveCars and wraps at the end. With 4 cars, index 3 goes to
	/// 0. Only user karts change their camera.
	/// </summary>
	public void SpectateNextPlayer()
	{
		if (this.pType == Vehicle.Type.USER)
		{
			if (LevelManager.pActiveCars != null)
			{
				this.mSpectatingPlayerID++;
				if (this.mSpectatingPlayerID >= LevelManager.pActiveCars.Count)
				{
					this.mSpectatingPlayerID = 0;
				}
				PhysCar physCar = LevelManager.pActiveCars[this.mSpectatingPlayerID];
				this.pCamera.pSpectatingTarget = physCar.transform;
				this.pCamera.pState = CarCamera.State.SPECTATING;
			}
		}
	}

	/// <summary>
	/// This cycles backward through pActiveCars; index 0 wraps to the last car.
	/// </summary>
	public void SpectatePrevPlayer()
	{
		if (this.pType == Vehicle.Type.USER)
		{
			if (LevelManager.pActiveCars != null)
			{
				this.mSpectatingPlayerID--;
				if (this.mSpectatingPlayerID < 0)
				{
					this.mSpectatingPlayerID = LevelManager.pActiveCars.Count - 1;
				}
				PhysCar physCar = LevelManager.pActiveCars[this.mSpectatingPlayerID];
				this.pCamera.pSpectatingTarget = physCar.transform;
				this.pCamera.pState = CarCamera.State.SPECTATING;
			}
		}
	}

	/// <summary>
	/// Resetting the index to 0 makes the next InitGrandPrix record the roster and zero the points
	/// again. Outside grand prix mode it does nothing.
	/// </summary>
	public static void ResetGrandPrixPts()
	{
		if (GameManager.pGameMode != GameModes.GRAND_PRIX)
		{
			return;
		}
		UiGrandPrix.pGrandPrixIdx = 0;
	}

	/// <summary>
	/// The index is zero-padded to two digits. For example, (8, "JumpWin") gives "JumpWin08" and
	/// (10, "JumpLose") gives "JumpLose10".
	/// </summary>
	private string GetAnimationString(int inIdx, string inStartStr)
	{
		if (inIdx < 10)
		{
			return inStartStr + "0" + inIdx;
		}
		return inStartStr + inIdx;
	}

	public static KartType GetKartAt(int inIdx)
	{
		return (KartType)Vehicle.mGrandPrixKarts[inIdx].pValue;
	}

	public static Characters GetCharacterAt(int inIdx)
	{
		return (Characters)Vehicle.mGrandPrixCharacter[inIdx].pValue;
	}

	public static Vehicle.Type GetVehicleTypeAt(int inIdx)
	{
		return (Vehicle.Type)Vehicle.mGrandPrixVehicleType[inIdx].pValue;
	}

	public int GetGrandPrixPoints()
	{
		return (int)Vehicle.mGrandPrixAccumPoint[(int)this.pPlayerId];
	}

	/// <summary>
	/// Despite the name, this adds inPoints to the stored total rather than replacing it.
	/// </summary>
	public void SetGrandPrixPoints(int inPoints)
	{
		Vehicle.mGrandPrixAccumPoint[(int)this.pPlayerId].pValue += inPoints;
	}

	/// <summary>
	/// This rolls nested chances. Crash is played 70% of the time, BangCar about 3%, CrashLookBack
	/// about 13.5%, and the remaining 13.5% plays nothing. mIsPlayingReactAnim is set true in every
	/// case.
	/// </summary>
	protected void PlayCrashAnimation()
	{
		this.mAnimTime = 0f;
		this.mIsPlayingReactAnim = true;
		if (UnityEngine.Random.Range(0f, 1f) < 0.7f)
		{
			this.PlayAnimation("Crash", WrapMode.Once);
		}
		else if (UnityEngine.Random.Range(0f, 1f) > 0.9f)
		{
			this.PlayAnimation("BangCar", WrapMode.Once);
		}
		else if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
		{
			this.PlayAnimation("CrashLookBack", WrapMode.Once);
		}
	}

	public void PlayJoyAnim()
	{
		this.mIsPlayingReactAnim = true;
		this.PlayAnimation("HitJoy", WrapMode.Once);
	}

	public void PlayFlyAnimation()
	{
		this.mIsPlayingReactAnim = true;
		this.PlayAnimation("Fly", WrapMode.Once);
	}

	/// <summary>
	/// The bands are: below 0.3 SomerSault, 0.3 to 0.6 Bounce, 0.6 to 0.8 Bounce01, and the rest
	/// Fly. A value of exactly 0.3 or 0.6 matches no band and also gives Fly.
	/// </summary>
	public void PlayRampAnimation()
	{
		float value = UnityEngine.Random.value;
		if (value < 0.3f)
		{
			this.PlayAnimation("SomerSault", WrapMode.Once);
		}
		else if (value > 0.3f && value < 0.6f)
		{
			this.PlayAnimation("Bounce", WrapMode.Once);
		}
		else if (value > 0.6f && value < 0.8f)
		{
			this.PlayAnimation("Bounce01", WrapMode.Once);
		}
		else
		{
			this.PlayAnimation("Fly", WrapMode.Once);
		}
	}

	/// <summary>
	/// Only user karts are frozen here; AI karts keep their body state. The result depends on the
	/// mode. In time attack and collection races, any medal means a win. In other modes, places 1
	/// to 3 win, and a position of 0, as left by Restart, also counts as a win.
	/// </summary>
	public virtual void OnGameComplete()
	{
		this._GameCompleted = true;
		this.EnableSpeedyLines(false);
		if (this.pType == Vehicle.Type.USER)
		{
			base.enabled = false;
			base.rigidbody.velocity = Vector3.zero;
			base.rigidbody.Sleep();
			base.rigidbody.isKinematic = true;
		}
		if (GameManager.pGameMode == GameModes.TIMEATTACK)
		{
			if (UiScores.GetMedal(this) != Medal.NONE)
			{
				this.OnWin();
			}
			else
			{
				this.OnLoose();
				if (this.mUiGameInstance != null)
				{
					this.mUiGameInstance.ShowChallengeFailedMessage(true);
					this.mUiGameInstance.SetText("You Lose", true);
				}
			}
		}
		else if (GameManager.pGameMode == GameModes.COLLECTION_RACE)
		{
			if (UiScores.GetMedal(this) != Medal.NONE)
			{
				this.OnWin();
			}
			else
			{
				this.OnLoose();
			}
		}
		else if (this.mPosition <= 3)
		{
			this.OnWin();
		}
		else
		{
			this.OnLoose();
		}
	}
}
