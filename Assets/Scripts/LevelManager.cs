/*
 * Runs one race level as a singleton: Awake stores the instance so the static properties can reach
 * it, and Start keeps the object set for the chosen difficulty, removes objects the current game
 * mode does not use and sets how cars are ranked. SetupPlayers gathers human karts from PlayerData
 * and AI karts from AiManager into mPhysCars, placing each on a numbered spawn child. StartGame
 * then sets mIsGameRunning, after which Update ticks the Scheduler, advances elapsed time,
 * re-ranks cars, drives finished cars to their stop positions and refreshes every kart's UI.
 * OnLapComplete and OnGameComplete count finishers, drop the last car each survival lap and show
 * scores once every human kart is done. RestartLevel clears all counters and re-runs SetupPlayers
 * and StopGame, so the race waits for a fresh StartGame.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manages GameModes, total laps to complete, competing karts, coins.
/// </summary>
public class LevelManager : MonoBehaviour 
{
	/// <summary>
	/// Laps per race; Start replaces it with _NumLapsInSurvivalMode in survival, and
	/// FakeResultsForAI multiplies the spline length by it to get the full race distance.
	/// </summary>
	public int _NumLaps								= 2;
	/// <summary>
	/// Seconds a collection race lasts; Update computes mTimeRemaining as this minus mElapsedTime
	/// and ends the game for every car once the result drops below zero.
	/// </summary>
	public int _TimeDuration						= 3;
	
	/// <summary>
	/// Seconds given to the first user kart in time attack, set by SetupPlayers and again by
	/// RestartLevel.
	/// </summary>
	public float _InitialGraceTime					= 20.0f;
	
	
	public Color _EmpGrndWaveColor		= Color.yellow;
	public Color _EmpDustWaveColor		= Color.yellow;

	/// <summary>
	/// Forced to 0 in time attack; in the test scene a 0 is raised to 1 and then names the spawn
	/// child used for the test kart.
	/// </summary>
	public int _NumAiCars;
	/// <summary>
	/// Copied into _NumLaps for survival; FakeResultsForAI also uses it as the first sorted index
	/// from which AI cars are eliminated.
	/// </summary>
	public int _NumLapsInSurvivalMode				= 2;
	
	public enum Theme
	{
		SCUBA = 0,
		SNOWYPEAK,
		PREHISTORIC,
		DESERT,
		NONE
	};
	
	private static Theme mTheme;
	public static Theme pTheme
	{
		get
		{
			return mTheme;
		}
	}
	
	// For snow power up
	public float _GroundConstantMin					= 16.0f;
	public float _GroundConstantMax					= 0.1f;
	public float _GroundLerpFact					= 0.05f;
	
	/// <summary>
	/// Shared ordering for standings; Start sets its method per mode (coins collected in collection
	/// race, distance covered elsewhere), and UpdateLapPosition and OnLapComplete both sort with
	/// it.
	/// </summary>
	private PhysCarComparer mPhysCarComparer		= null;	

	/// <summary>
	/// Built in SetupPlayers as a copy of mPhysCars in survival only; OnLapComplete removes the
	/// last-placed car from it, and pNumPlayers reports its Count in that mode.
	/// </summary>
	private List<PhysCar> mActiveCars				= null;		// Used in survival mode
	
	/// <summary>
	/// Set once all human karts finish; while true, lap positions stop updating, the collection
	/// timer stops and further OnGameComplete calls only record the finisher. RestartLevel clears
	/// it.
	/// </summary>
	private bool mShowingScores						= false;
	
	/// <summary>
	/// Gate for Update; StartGame sets it, StopGame clears it, and so does the collection timer
	/// running out.
	/// </summary>
	private bool mIsGameRunning						= false;
	
	private UiMiniMap mMiniMap						= null;
	
	public float _MaxWidth = 0.0f;

	/// <summary>
	/// Set by StartGame to the node count of path 0 plus two, and read through
	/// pLapCompleteNodeCount.
	/// </summary>
	private int mLapCompleteNodeCount				= 0;

	/// <summary>
	/// Every static property dereferences this, so they can only be used after Awake has run.
	/// </summary>
	private static LevelManager mInstance			= null;
	
	/// <summary>
	/// Amount of time left in a game if pGameMode is set to COLLECTION_RACE.
	/// </summary>
	public static float mTimeRemaining				= 0;
	
	
	/// <summary>
	/// Amount of time left in the game.
	/// </summary>
	public static float pTimeRemaining
	{
		get
		{
			return mTimeRemaining;
		}
	}
	
	/// <summary>
	/// Grows by Time.deltaTime only while the game runs; RestartLevel sets it back to 0.
	/// </summary>
	private float mElapsedTime = 0.0f;
	/// <summary>
	/// Time elapsed since the game started.
	/// </summary>
	/// <value>
	/// The p elapsed time.
	/// </value>
	public static float pElapsedTime
	{
		get
		{
			return mInstance.mElapsedTime;
		}
	}
	
	
	/// <summary>
	/// Number of cars competing in a particular on screen.
	/// </summary>
	public static int mNumberOfCars					= 0;

	/// <summary>
	/// List of girls/guys driving the on screen player karts (1 through 4).
	/// </summary>
	public List<PhysCar> mUserCars					= null;

	/// <summary>
	/// List of all the human controlled karts currently playing the game.
	/// </summary>
	/// <value>
	/// The players.
	/// </value>
	public static List<PhysCar> pPlayers
	{
		get 
		{
			return mInstance.mUserCars;
		}
	}
	
	
	/// <summary>
	/// Public but not serialized, so the inspector never holds a value for it; SetupPlayers creates
	/// or clears it.
	/// </summary>
	[System.NonSerialized]
	public List<PhysCar> mPhysCars					= null;
	/// <summary>
	/// UpdateLapPosition sorts this list in place every frame in lap modes, so after the sort a
	/// car's index is its position minus one.
	/// </summary>
	public static List<PhysCar> pAllPhysCars
	{
		get
		{
			return mInstance.mPhysCars;
		}
	}
	
	
	/// <summary>
	/// Pertains only to GameModes.SURVIVAL. Keeps track of players remaining in the current lap.
	/// </summary>
	/// <value>
	/// The p active cars.
	/// </value>
	public static List<PhysCar> pActiveCars
	{
		get
		{
			return mInstance.mActiveCars;
		}
	}
	
	public static int pNumLaps
	{
		get
		{
			return mInstance._NumLaps;
		}
	}
	
	public static int pLapCompleteNodeCount
	{
		get
		{
			return mInstance.mLapCompleteNodeCount;
		}
	}
	
	/// <summary>
	/// Returns the total number of cars the player can race against.
	/// </summary>
	/// <value>
	/// The p num players.
	/// </value>
	public static int pNumPlayers
	{
		// In survival this counts only cars not yet eliminated; in every other mode it counts all
		// cars in mPhysCars.
		get
		{
			if(GameManager.pGameMode == GameModes.SURVIVAL)
			{
				return mInstance.mActiveCars.Count;
			}
			return mInstance.mPhysCars.Count;
		}
	}
	
	/// <summary>
	/// Gets the instance of LevelManager.
	/// </summary>
	/// <value>
	/// The p instance.
	/// </value>
	public static LevelManager pInstance
	{
		get
		{
			return mInstance;
		}
	}
	
	/// <summary>
	/// Spawn point of the 1st player. Subsequest spawn points are calculated as adding numbers to this.
	/// </summary>
	public Transform _SpawnPointsTransform		= null;
	/// <summary>
	/// A kart we use for testing the game scene.
	/// </summary>
	public GameObject _PlayerCar				= null;
	
	public GameObject _Driver					= null;
	/// <summary>
	/// Which character to play for testing the game scene.
	/// </summary>
	public Characters _Character				= Characters.END;
	
	public Transform _StartPost					= null;
	/// <summary>
	/// Pick Ups (Powerups/Coins) go within this game object.
	/// </summary>
	public Transform _Collectibles				= null;
	/// <summary>
	/// Check Posts must be cleared if mode of the game is set to GameModes.TIMEATTACK.
	/// </summary>
	public Transform _CheckPosts				= null;
	
	public Transform _StartGrids				= null;
	
	public Transform _StopPositions				= null;
	
	public Transform _SpawnPointTimeAttackMode	= null;
	
	public Transform _EasyLevelObjects			= null;
	
	public Transform _MediumLevelObjects		= null;
	
	public Transform _HardLevelObjects			= null;
	
	/// <summary>
	/// Finish counters; mNumberOfCarsCompletedGame also becomes each finisher's completion order,
	/// and mStopPositionIndex names the next stop-position child. RestartLevel sets all of them
	/// back to 0.
	/// </summary>
	private int mNumberOfCarsCompletedGame		= 0;
	
	private int mNumberOfCarsCompletedLap		= 0;

	private int mNumberOfUserCarsCompletedGame	= 0;
	
	private int mNumberOfAICarsCompletedGame	= 0;
	
	private int mStopPositionIndex				= 0;
	
	/// <summary>
	/// Finished cars still being moved toward their stop position; NavigateGameCompletedCars
	/// removes a car when it arrives.
	/// </summary>
	private List<Vehicle> mGameCompletedCars	= null;
	
	/// <summary>
	/// Name of the one collectible group kept in a collection race, set in Start.
	/// </summary>
	private string mCollectingObjectsName		= null;

	public string pCollectingObjectsName
	{
		get
		{
			return mCollectingObjectsName;
		}
	}
	
	/// <summary>
	/// The "Powerups" child of the difficulty object set kept by EnableLevelObjects; DestroyObjects
	/// removes it in collection race and time attack.
	/// </summary>
	private Transform mPowerups					= null;
	
	/// <summary>
	/// Number of children under _CheckPosts, set by SetupCheckPosts.
	/// </summary>
	private int mNumOfCheckPostsToPass			= 0;
	public int pNumCheckPosts
	{
		get
		{
			return mNumOfCheckPostsToPass;
		}
	}
	
	private PanCamera mPanCamera				= null;
	/// <summary>
	/// Gets the PanCamera script attached to HyperCam.
	/// </summary>
	/// <value>
	/// The p pan camera.
	/// </value>
	public PanCamera pPanCamera
	{
		get
		{
			return mPanCamera;
		}
	}
	
	
	/// <summary>
	/// Gets a value indicating whether showing scores is in progress or not.
	/// </summary>
	/// <value>
	/// <c>true</c> if showing scores; otherwise, <c>false</c>.
	/// </value>
	public bool pShowingScores
	{
		get
		{
			return mShowingScores;
		}
	}

	/// <summary>
	/// Builds a single-race scene from _PlayerCar when there is no PlayerManager: places the kart,
	/// attaches _Character, registers it as both a physics car and a user car, hides check posts
	/// and collectibles and binds the first HUD found by path. It runs from SetupPlayers after both
	/// lists exist and are empty, so the new kart becomes mUserCars[0].
	/// </summary>
	void SetupSceneForTest()
	{
		GameManager.pGameMode = GameModes.SINGLERACE;
		GameObject playerKart = Instantiate(_PlayerCar) as GameObject;
		
		// SetupPlayers numbers spawn children from 1, so a zero is raised to 1 before the lookup.
		if(_NumAiCars == 0)
		{
			_NumAiCars = 1;
		}
		
		Transform spawnPointTraans = _SpawnPointsTransform.FindChild((_NumAiCars).ToString());
		playerKart.transform.position = spawnPointTraans.position;
		playerKart.transform.rotation = spawnPointTraans.rotation;
		
		playerKart.name = "PlayerKart";
		GameManager.AddCharacterToKart(playerKart.transform, _Character);
		
		PhysCar phys = playerKart.GetComponent(typeof(PhysCar)) as PhysCar;
		mPhysCars.Add(phys);
		mUserCars.Add(phys);
		
		_CheckPosts.gameObject.SetActiveRecursively(false);
		_Collectibles.gameObject.SetActiveRecursively(false);
		
		SetupUserShortcuts();
		
		GameObject pfUiGameInstance = GameObject.Find("PfUIGameInstance1/PfUiSinglePlayerWS");
		if(pfUiGameInstance != null)
		{
			mUserCars[0].pUiGameInstance = pfUiGameInstance.GetComponent(typeof(UiGameInstance)) as UiGameInstance;
			mUserCars[0].pUiGameInstance.enabled = true;
			mUserCars[0].pUiGameInstance.SetVisibility(true, true, true, false, true);
		}
		else
		{
			Debug.LogError("Could not find PfUiSinglePlayerWS under scene.");
		}
	}
	
	/// <summary>
	/// Runs before any Start in the scene, so other components' Start methods can use the static
	/// properties.
	/// </summary>
	void Awake () 
	{
		mInstance = this; 
	}
	
	/// <summary>
	/// Order matters: EnableLevelObjects must run before DestroyObjects because it sets mPowerups,
	/// which DestroyObjects may remove for the current mode.
	/// </summary>
	void Start () 
	{
		Debug.LogError("GameMode : " + GameManager.pGameMode);
		
		mPhysCarComparer = new PhysCarComparer();
		
		if(GameManager.pGameMode == GameModes.END)
		{
			Debug.LogError("You have to set GameMode.");
		}
		
		if(_StopPositions == null)
		{
			Debug.LogError("You need to put 8/6 stop positions & assign the parent to LevelManager.");
		}
		
		// The pan camera's object stays inactive until needed; in the editor UpdateLapPosition
		// toggles panning with the K key.
		mPanCamera = FindObjectOfType(typeof(PanCamera)) as PanCamera;
		
		if(mPanCamera == null)
		{
			Debug.LogError("Could not find a Camera with PanCamera script atached to it.");
		}
		else
		{
			mPanCamera.gameObject.active = false;
		}
		
		
		EnableLevelObjects();
		
		DestroyObjects();
	
		switch(GameManager.pGameMode)
		{
		case GameModes.COLLECTION_RACE:
			if(_Collectibles != null)
			{
				// Integer Random.Range excludes its upper bound, so the index lies in
				// 0..childCount-1; with 3 groups and a pick of 1, group 1 is activated and groups
				// 0 and 2 are destroyed by the loop below.
				int rndCollectible = UnityEngine.Random.Range(0, _Collectibles.childCount);
				Transform activeCollectible = GameUtilities.GetChildAt(_Collectibles, rndCollectible);
				
				if(activeCollectible != null)
				{
					activeCollectible.gameObject.SetActiveRecursively(true);
					mCollectingObjectsName = activeCollectible.name;
					
					Debug.LogError("Collecting objects of type : " + mCollectingObjectsName);
					
					GameManager.pInstance.pCurrentCollectibleItem = GameManager.GetCurrentCollectibleItem(mCollectingObjectsName);
				}
				
				for(int i = 0; i < _Collectibles.childCount; i++)
				{
					if(i == rndCollectible)
					{
						continue;
					}
					
					activeCollectible = GameUtilities.GetChildAt(_Collectibles, i);
					if(activeCollectible != null)
					{
						Destroy(activeCollectible.gameObject);
					}
				}
			}
			mPhysCarComparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.COINS_COLLECTED;
			break;
		
		
		case GameModes.TIMEATTACK:
			// Time attack is played alone, so no AI cars are used.
			_NumAiCars = 0;
			mPhysCarComparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.DISTANCE_COVERED;
			if(_CheckPosts != null)
			{
				_CheckPosts.gameObject.SetActiveRecursively(true);
				// Only children that carry a CheckPoint are collected; SetupCheckPosts then sorts
				// and numbers them.
				mCheckPoints = new List<CheckPoint>(_CheckPosts.childCount);
				foreach(Transform child in _CheckPosts)
				{
					CheckPoint checkPoint = child.GetComponent(typeof(CheckPoint)) as CheckPoint;
					if(checkPoint)
					{
						mCheckPoints.Add(checkPoint);
					}
				}
				SetupCheckPosts();
			}
			else
			{
				Debug.LogError("You cannot play TimeAttack mode without Check Posts.");
			}
			break;
			
			
		case GameModes.SINGLERACE:
			mPhysCarComparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.DISTANCE_COVERED;
			break;
			
		case GameModes.SURVIVAL:
			mPhysCarComparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.DISTANCE_COVERED;
			_NumLaps = _NumLapsInSurvivalMode;
			break;
			
		case GameModes.GRAND_PRIX:
			mPhysCarComparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.DISTANCE_COVERED;
			break;
		}
		
		// With no GameManager instance the scene is running on its own, so Start sets up players
		// itself, turns collectibles back on and forces ranking by distance; when a GameManager
		// exists, Start does not call SetupPlayers.
		if(GameManager.pInstance == null)
		{
			SetupPlayers();
			
			if(_Collectibles != null)
			{
				_Collectibles.gameObject.SetActiveRecursively(true);
			}
			
			mPhysCarComparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.DISTANCE_COVERED;
		}
		
		// Reseeds after the collectible pick, using Time.time truncated to whole seconds.
		UnityEngine.Random.seed = (int)Time.time;
	}
	
	void Update () 
	{
		if(!mIsGameRunning)
		{
			return;
		}
		
		// Scheduled work advances only while the game is running.
		Scheduler.pInstance.Update();
		
		mElapsedTime += Time.deltaTime;
		
		if(GameManager.pGameMode == GameModes.COLLECTION_RACE && !mShowingScores)
		{
			// With _TimeDuration 3 and 3.2 seconds elapsed this gives -0.2, which ends the race:
			// running stops, AI is disabled, the time is clamped to 0, spline jumps reset and
			// every car is passed to OnGameComplete.
			mTimeRemaining = _TimeDuration - mElapsedTime;
			if (mTimeRemaining < 0)
			{
				mIsGameRunning = false;
				AiManager.mInstance.enabled = false;
				mTimeRemaining = 0;
				ResetSplineJump();
				
				// Loops over a copy because OnGameComplete can re-sort mPhysCars through
				// FakeResultsForAI while this loop runs.
				foreach(PhysCar phys in mPhysCars.ToArray())
				{
					OnGameComplete(phys);
				}
			}
		}
	
		// Editor-only: keypad 0 enables the CarController of every human kart, keypad 1 to 4
		// enables only that kart and disables the rest; with no key pressed, controllers stay as
		// they are.
		if (Application.isEditor)
		{
			bool[] playersToEnable = new bool[GameManager.MAX_HUMAN_PLAYERS];
			
			if (Input.GetKeyDown(KeyCode.Keypad0))
			{
				playersToEnable[3] = true;
				playersToEnable[2] = true;
				playersToEnable[1] = true;
				playersToEnable[0] = true;
			}
			else if(Input.GetKeyDown(KeyCode.Keypad1))
			{
				playersToEnable[0] = true;
			}
			else if(Input.GetKeyDown(KeyCode.Keypad2))
			{
				playersToEnable[1] = true;
			}
			else if(Input.GetKeyDown(KeyCode.Keypad3))
			{
				playersToEnable[2] = true;
			}
			else if(Input.GetKeyDown(KeyCode.Keypad4))
			{
				playersToEnable[3] = true;
			}
			
			if(playersToEnable[0] || playersToEnable[1] || playersToEnable[2] || playersToEnable[3])
			{
				for (int i = 0; i < mUserCars.Count; i++) 
				{
					CarController carController = mUserCars[i].gameObject.GetComponent(typeof(CarController)) as CarController;
					
					if(carController != null)
					{
						carController.enabled = playersToEnable[i];
					}
				}
			}
		}
		
		
		// Positions are ranked only in lap-based modes, and not once scores are showing.
		if(GameManager.pGameMode != GameModes.COLLECTION_RACE && GameManager.pGameMode != GameModes.TIMEATTACK && !mShowingScores) 
		{
			UpdateLapPosition();
		}
		
		// Finished cars keep being moved toward their stop positions each frame.
		if(mNumberOfCarsCompletedGame > 0)
		{
			NavigateGameCompletedCars();
		}
		
		UpdateUIOfAllKarts();
	}
	
	/// <summary>
	/// Keeps one of three difficulty object sets (easy also covers an unset difficulty, END),
	/// destroys the other two and records the kept set's Powerups child in mPowerups.
	/// </summary>
	void EnableLevelObjects()
	{
		if(GameManager.pDifficulty == Difficulty.EASY || GameManager.pDifficulty == Difficulty.END)
		{
			if(_EasyLevelObjects != null)
			{
				_EasyLevelObjects.gameObject.SetActiveRecursively(true);
				Destroy(_MediumLevelObjects.gameObject);
				Destroy(_HardLevelObjects.gameObject);
				
				mPowerups = _EasyLevelObjects.FindChild("Powerups");
			}
			else
			{
				Debug.LogError("ERROR : _EasyLevelObjects in Level Manager prefab not assigned");
			}
		}
		else if(GameManager.pDifficulty == Difficulty.MEDIUM)
		{
			if(_MediumLevelObjects != null)
			{
				_MediumLevelObjects.gameObject.SetActiveRecursively(true);
				Destroy(_EasyLevelObjects.gameObject);
				Destroy(_HardLevelObjects.gameObject);
				
				mPowerups = _MediumLevelObjects.FindChild("Powerups");
			}
			else
			{
				Debug.LogError("ERROR : _MediumLevelObjects in Level Manager prefab not assigned");
			}
		}
		else if(GameManager.pDifficulty == Difficulty.HARD)
		{
			if(_HardLevelObjects != null)
			{
				_HardLevelObjects.gameObject.SetActiveRecursively(true);
				Destroy(_EasyLevelObjects.gameObject);
				Destroy(_MediumLevelObjects.gameObject);
				
				mPowerups = _HardLevelObjects.FindChild("Powerups");
			}
			else
			{
				Debug.LogError("ERROR : _HardLevelObjects in Level Manager prefab not assigned");
			}
		}
	}
	
	/// <summary>
	/// Starts every car and shows the HUD; the minimap is turned on only for lap-based modes.
	/// mMiniMap is found in SetupPlayers, so that must have run on a scene with a UiMiniMap before
	/// this call.
	/// </summary>
	public void StartGame()
	{
		// Path 0 is the main track path that the shortcut lookups also search.
		mLapCompleteNodeCount = PathManager.GetNodeCount(0) + 2;
		
		mIsGameRunning = true;
		
		AiManager.mInstance.enabled = true;
		
		foreach(PhysCar phys in mPhysCars)
		{
			phys.InitGrandPrix();
			phys.StartGame();
		}
		
		SetupHUDElements();

		SetupUserShortcuts();
		
		if(GameManager.pGameMode == GameModes.COLLECTION_RACE || GameManager.pGameMode == GameModes.TIMEATTACK)
		{
			mMiniMap.enabled = false;
		}
		else
		{
			mMiniMap.enabled = true;
		}
	}
	
	/// <summary>
	/// Halts AI and every car, passing false to each car's StopGame, unlike the finish path which
	/// passes true.
	/// </summary>
	public void StopGame()
	{
		mIsGameRunning = false;
		
		AiManager.mInstance.enabled = false;
		
		foreach(PhysCar phys in mPhysCars)
		{
			phys.StopGame(false);
		}
	}
	
	/// <summary>
	/// Setups the players involved.
	/// </summary>
	public void SetupPlayers()
	{
		if(mPhysCars == null)
		{
			mPhysCars   = new List<PhysCar>(6);
		}
		else
		{
			mPhysCars.Clear();
		}
		
		if(mUserCars == null)
		{
		   mUserCars   = new List<PhysCar>(PlayerManager.pNumPlayers);
		}
		else
		{
			mUserCars.Clear();
		}
		
		int numKartsUsed = 0;
		
		if(PlayerManager.pInstance != null)
		{
			//get num on screen players from playermanager.
			numKartsUsed = PlayerManager.pNumPlayers;
			
			// Human kart i comes from PlayerData.mKartObj[i], gets player id i and spawn child
			// i+1, and is left disabled here.
			for (int i = 0; i < numKartsUsed; i++) 
			{
				// get objects from lobby here.
				Transform kartTransform      = PlayerData.mKartObj[i].transform;
				Transform spawnPointTransform = _SpawnPointsTransform.FindChild((i + 1).ToString());
				
				PhysCar phys = kartTransform.GetComponent(typeof(PhysCar)) as PhysCar;
				phys.pPlayerId = (uint)i;
				phys.Init();
				phys.enabled = false;
				
				mPhysCars.Add(phys);
				mUserCars.Add(phys);
				kartTransform.name = "Player" + (i + 1).ToString();
				
				//Sets spawn position.
				if(spawnPointTransform != null)
				{
					kartTransform.position = spawnPointTransform.position;
					kartTransform.rotation = spawnPointTransform.rotation;
				}
				
				phys.pCamera.Reset();
			}
		}
		
		AiManager.mInstance.Init();
		
		// Time attack puts the first user kart on its own spawn point with the grace time; AI
		// karts are neither placed nor added to mPhysCars in this mode.
		if(GameManager.pGameMode == GameModes.TIMEATTACK)
		{
			mUserCars[0].transform.position = _SpawnPointTimeAttackMode.position;
			mUserCars[0].transform.rotation = _SpawnPointTimeAttackMode.rotation;
			mUserCars[0].pTimeRemaining = _InitialGraceTime;
		}
		else
		{
			foreach(AiBehaviour aib in AiManager.pAllAiCars)
			{
				// Numbering continues after the humans: with 2 humans the first AI uses child "3"
				// and gets player id 2. A missing child skips that AI, so it is left out of
				// mPhysCars.
				Transform spawnPointTransform = _SpawnPointsTransform.FindChild((++numKartsUsed).ToString());
				if(spawnPointTransform == null)
				{
					Debug.LogError("Could not find Spawn Point at : " + numKartsUsed.ToString());
					continue;
				}
				aib.gameObject.transform.position = spawnPointTransform.position;
				aib.gameObject.transform.rotation = spawnPointTransform.rotation;
				
				PhysCar phy = aib.GetComponent(typeof(PhysCar)) as PhysCar;
				if(phy != null)
				{
					mPhysCars.Add(phy);
					phy.pPlayerId = (uint)(numKartsUsed - 1);
					phy.name = GameManager.GetCharacterName(phy.pCharacter);
				}
				else
				{
					Debug.LogError("Could not find PhysCar script in AI Cars...");
				}
			}
		}

		
		//Quick test scene.
		if(PlayerManager.pInstance == null)
		{
			if(_PlayerCar != null)
			{
				SetupSceneForTest();
			}
			SetupHUDElements();
			return;
		}
		
		mNumberOfCars = mPhysCars.Count;
		
		mMiniMap = FindObjectOfType(typeof(UiMiniMap)) as UiMiniMap;
		if(mMiniMap == null)
		{
			Debug.LogError("Could not find MiniMap object.");
		}
		else
		{
			mMiniMap.Init(mUserCars.Count);
			mMiniMap.enabled = false;
		}
		
		if(GameManager.pGameMode == GameModes.SURVIVAL)
		{
			// A separate copy, so survival eliminations never remove cars from mPhysCars.
			mActiveCars = new List<PhysCar>(mPhysCars);
		}
		
		if(mUserCars.Count == 1)
		{
			// A single human kart takes its profile display name; the list is indexed with
			// pSlotIndex - 1.
			mUserCars[0].name = ProfileDisplayData.pInstance.pDisplayNames[PlayerData.pSlotIndex - 1];
		}

		HideAllPowerup();
	}
	
	/// <summary>
	/// Deactivates every live instance of each powerup type in the scene, plus every child under
	/// PrefabManager's in-game powerups, so no effect carries into the new race.
	/// </summary>
	private void HideAllPowerup()
	{
		UnityEngine.Object[] objs = FindObjectsOfType(typeof(K9Missile));
		K9Missile missile;
		foreach(Object obj in objs)
		{
			missile = obj as K9Missile;
			if(missile != null)
			{
				missile.gameObject.SetActiveRecursively(false);
				missile.enabled = false;
			}
		}
		
		objs = FindObjectsOfType(typeof(FakePowerupObj));
		FakePowerupObj fpObj;
		foreach(Object obj in objs)
		{
			fpObj = obj as FakePowerupObj;
			if(fpObj != null)
			{
				fpObj.DeActivate();
			}
		}
		
		objs = FindObjectsOfType(typeof(Darts));
		Darts darts;
		foreach(Object obj in objs)
		{
			darts = obj as Darts;
			if(darts != null)
			{
				darts.gameObject.SetActiveRecursively(false);
				darts.enabled = false;
			}
		}
		
		objs = FindObjectsOfType(typeof(TomatoSplat));
		TomatoSplat tomatoSplat;
		foreach(Object obj in objs)
		{
			tomatoSplat = obj as TomatoSplat;
			if(tomatoSplat != null)
			{
				tomatoSplat.DeActivate();
			}
		}
		
		objs = FindObjectsOfType(typeof(LightningObject));
		LightningObject lightning;
		foreach(Object obj in objs)
		{
			lightning = obj as LightningObject;
			if(lightning != null)
			{
				lightning.DeActivate();
			}
		}
		
		objs = FindObjectsOfType(typeof(PixieObject));
		PixieObject pixie;
		foreach(Object obj in objs)
		{
			pixie = obj as PixieObject;
			if(pixie != null)
			{
				pixie.DeActivate();
			}
		}
		
		if(PrefabManager.pInstance.pPowerupsInGame != null)
		{
			foreach(Transform child in PrefabManager.pInstance.pPowerupsInGame)
			{
				child.gameObject.SetActiveRecursively(false);
			}
		}
	}

	/// <summary>
	/// Chooses HUD parts by mode: collection race shows only the race-time message, single race,
	/// grand prix and survival show health bars and the speed meter, and time attack shows health
	/// bars only. Each kart with a HUD also gets the current pNumPlayers.
	/// </summary>
	public void SetupHUDElements()
	{
		bool enableHealthBars		= false;
		bool enableRaceTimeMessage	= false;
		bool showSpeedMeter			= false;
		
		if(GameManager.pGameMode == GameModes.COLLECTION_RACE)
		{
			enableRaceTimeMessage = true;
		}
		else if(GameManager.pGameMode == GameModes.SINGLERACE || GameManager.pGameMode == GameModes.GRAND_PRIX)
		{
			enableHealthBars	= true;
			showSpeedMeter		= true;
		}
		else if(GameManager.pGameMode == GameModes.TIMEATTACK)
		{
			enableHealthBars	= true;
			showSpeedMeter		= false;
		}
		else if(GameManager.pGameMode == GameModes.SURVIVAL)
		{
			enableHealthBars	= true;
			showSpeedMeter		= true;
		}
		
		if(GameManager.pGameMode == GameModes.TIMEATTACK)
		{
			enableHealthBars = true;	
		}
		
		foreach(PhysCar phys in mPhysCars)
		{
			if(phys.pUiGameInstance != null)
			{
				phys.pUiGameInstance.SetVisibility(enableHealthBars, showSpeedMeter, true, enableRaceTimeMessage, true);
				phys.pUiGameInstance.SetNumPlayers(pNumPlayers);
			}
		}
	}
	
	/// <summary>
	/// Editor keys M and K open the minimap and toggle panning; then the cars are sorted and walked
	/// from last to first, with index i becoming position i+1. A car at old position 3 sorted to
	/// index 1 moved up, so it gets position 2 and is told about the car now at index 2; a car that
	/// moved down only gets OnPositionDecrease.
	/// </summary>
	private void UpdateLapPosition()
	{
		if(Application.isEditor)
		{
			if(Input.GetKeyDown(KeyCode.M))
			{
				if(mMiniMap == null)
				{
					mMiniMap = FindObjectOfType(typeof(UiMiniMap)) as UiMiniMap;
				}
				
				mMiniMap.enabled = true;
				
				if(mMiniMap.enabled)
				{
					mMiniMap.Init(mUserCars.Count);
				}
			}
			
			if(Input.GetKeyDown(KeyCode.K))
			{
				if(!pPanCamera.enabled)
				{
					pPanCamera.StartPanning();
				}
				else
				{
					pPanCamera.StopPanning();
				}
			}
		}
		
		if(mPhysCars != null)
		{
			mPhysCars.Sort(mPhysCarComparer);
	
			for(int i = mPhysCars.Count - 1; i >= 0; i--) // starts with i = nPlayers - 1 -> to 0
			{
				int position = i + 1; // formula : + 1
					
				if(mPhysCars[i].pPosition > position) // increase
				{
					int index = i + 1;
					// The last index has no car behind it, so the callback is skipped there.
					if(index < mPhysCars.Count && index >= 0)
					{
						mPhysCars[i].OnPositionIncrease(mPhysCars[index]);
					}
				}
				else if(mPhysCars[i].pPosition < position) // decrease
				{
					mPhysCars[i].OnPositionDecrease();
				}
				mPhysCars[i].pPosition = position;
			}
		}
	}
	
	/// <summary>
	/// Records a finisher, gives it the next stop-position child by finish order (1, 2, ...), snaps
	/// user cars there at once and leaves other cars to NavigateGameCompletedCars. When the count
	/// of finished user cars reaches mUserCars.Count, every remaining car is completed and stopped,
	/// results are adjusted and scores are shown.
	/// </summary>
	public void OnGameComplete(Vehicle vhcl)
	{
		Vehicle.Type t = vhcl.pType;
		if(t == Vehicle.Type.AI)
		{
			mNumberOfAICarsCompletedGame++;
		}
		else if(t == Vehicle.Type.USER)
		{
			mNumberOfUserCarsCompletedGame++;
		}
		
		mNumberOfCarsCompletedGame++;
		
		vhcl.pGameCompletionOrder = mNumberOfCarsCompletedGame;
		
		if(mGameCompletedCars == null)
		{
			mGameCompletedCars = new List<Vehicle>(6);
		}
		mGameCompletedCars.Add(vhcl);
		
		if(_StopPositions != null)
		{
			mStopPositionIndex++;
			Transform stopPos = _StopPositions.FindChild(mStopPositionIndex.ToString());
			if(stopPos == null)
			{
				Debug.LogError("Could not find child named : " + mStopPositionIndex +", under _StopPositions");
			}
			else
			{
				vhcl.pStopPosition = stopPos.position;
				if(vhcl.pType == Vehicle.Type.USER)
				{
					vhcl.transform.position = vhcl.pStopPosition;
					vhcl.transform.rotation = stopPos.rotation;
				}
			}
		}
		
		if(mShowingScores)
		{
			return;
		}
		
		if(mNumberOfUserCarsCompletedGame >= mUserCars.Count)
		{
			if(GameManager.pGameMode == GameModes.GRAND_PRIX)
			{
				foreach(PhysCar phy in mPhysCars)
				{
					// Points are read from _GrandPrixPts at position minus one, so position 1
					// takes the first entry, then cast to byte.
					phy.SetGrandPrixPoints((byte)GameManager.pInstance._GrandPrixPts[phy.pPosition - 1]);
				}
				
				UiGrandPrix.pGrandPrixIdx++;
			}
			
			// In survival every car, finished or not, is moved to stop positions 1, 2, ... in the
			// current mPhysCars order; a winner with a hammer object has it hidden, otherwise the
			// cup object is hidden if present.
			int stopPosCount = 1;
			foreach(PhysCar phys in mPhysCars)
			{
				if(!phys.pGameCompleted)
				{
					phys.OnGameComplete();
				}
				
				if(phys.pCarController != null)
				{
					phys.pCarController.enabled = false;
				}
				
				if(GameManager.pGameMode == GameModes.SURVIVAL)
				{
					Transform stopPos = _StopPositions.FindChild((stopPosCount).ToString());
					
					if(stopPos == null)
					{
						Debug.LogError("Could not find child named : " + stopPosCount + ", under _StopPositions");
					}
					else
					{
						phys.transform.position = stopPos.position;
						phys.transform.rotation = stopPos.rotation;
					}
					phys.gameObject.SetActiveRecursively(true);
					
					
					if(phys.pRaceWin && phys.pHammerObject != null)
					{
						phys.pHammerObject.SetActiveRecursively(false);
					}
					else if(phys.pCupObject != null)
					{
						phys.pCupObject.SetActiveRecursively(false);
					}
				
					stopPosCount++;
					
					if(phys.pIsEliminated)
					{
						phys.OnLoose();
					}
					else
					{
						phys.OnWin();
					}
				}
				phys.EnableSpeedyLines(false);
			}
			
			// Runs after all cars are marked complete and before the scores appear, so the shown
			// results use the adjusted times.
			FakeResultsForAI();
			
			Debug.LogError("Game Complete....");
			
			GameManager.pInstance.ShowScores();
			
			mMiniMap.enabled = false;
			mShowingScores = true;
		}
	}
	
	/// <summary>
	/// Counts lap completions; in survival, once the count reaches the index of the last active
	/// car, the active cars are sorted and the last one is removed. With 4 active cars the index is
	/// 3, so the third completion eliminates the car ranked last and resets the count. Only an
	/// eliminated user car goes through OnGameComplete.
	/// </summary>
	public void OnLapComplete()
	{
		mNumberOfCarsCompletedLap++;
		
		int lastPositionIndex = mActiveCars.Count - 1;
		
		if(GameManager.pGameMode == GameModes.SURVIVAL)
		{
			if(!mShowingScores)
			{
				mActiveCars.Sort(mPhysCarComparer);
				if(mNumberOfCarsCompletedLap >= lastPositionIndex)
				{
					PhysCar last = mActiveCars[lastPositionIndex];
					mActiveCars.RemoveAt(lastPositionIndex);
					Debug.LogError(" Eliminated : " 
						+ last.name + ", remaining players : " + mActiveCars.Count);
					last.OnEliminated();
	
					if(last.pType == Vehicle.Type.USER)
					{
						OnGameComplete(last);
					}
					
					mNumberOfCars--;
					
					mNumberOfCarsCompletedLap = 0;
					
					foreach(PhysCar phys in mActiveCars)
					{
						// AI karts have no HUD to show the elimination message.
						if(phys == last || phys.pType == Vehicle.Type.AI)
						{
							continue;
						}
						
						phys.pUiGameInstance.SetNumPlayers(pNumPlayers);
						phys.pUiGameInstance.SetTextPlayerEliminated("Eliminated : " + last.name, true);
						phys.pUiGameInstance.FadeOut(phys.pUiGameInstance.pTxtEliminationMessage, 1.5f, 2.0f);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Resets scene objects, restarts each car, clears counters and timers, rebuilds players,
	/// flushes scheduled work, then calls StopGame so the level waits for StartGame. In time attack
	/// every checkpoint is marked unused, the first is shown again and the grace time is restored.
	/// </summary>
	public void RestartLevel()
	{
		ResetSplineJump();
		
		ResetPowerupsAndCollectibles();
		
		foreach(PhysCar phys in mPhysCars)
		{
			phys.Restart();
		}
		
		mShowingScores = false;

		mNumberOfCarsCompletedGame = 0;
		mNumberOfCarsCompletedLap = 0;
		mNumberOfUserCarsCompletedGame = 0;
		mNumberOfAICarsCompletedGame = 0;
		mStopPositionIndex = 0;
		
		mTimeRemaining = _TimeDuration;
		mElapsedTime = 0.0f;
		
		mNextCheckPointId = 0;
		
		SetupPlayers();
		
		Scheduler.pInstance.Flush();
		
		StopGame();
		
		if(GameManager.pGameMode == GameModes.TIMEATTACK)
		{
			if(mCheckPoints != null)
			{
				foreach(CheckPoint cp in mCheckPoints)
				{
					if(cp != null)
					{
						cp._Used                       = false;
					}
				}
				
				mCheckPoints[0].gameObject.SetActiveRecursively(true);
				
				mUserCars[0].pTimeRemaining = _InitialGraceTime;
			}
		}
		
		if(PrefabManager.pInstance != null)
		{
			PrefabManager.pInstance.Reset();
		}
	}
	
	/// <summary>
	/// Casts each found object straight to SplineJump and resets it; called on restart and when the
	/// collection timer ends.
	/// </summary>
	private void ResetSplineJump()
	{
		Object[] splineJumps = FindObjectsOfType(typeof(SplineJump));
		SplineJump sj;
		foreach(Object sjObj in splineJumps)
		{
			sj = (SplineJump)sjObj;
			sj.ResetSplineJump();
		}
	}
	
	/// <summary>
	/// Draws a white flash over each user kart's camera area with alpha pFlashScreen, lowered by
	/// _FlashSpeed times deltaTime on every OnGUI call. GUI coordinates start at the top, viewport
	/// ones at the bottom, so split-screen rects shorter than 0.9 are shifted by half a screen: a
	/// lower viewport at y 0 is drawn from 0.5 times Screen.height.
	/// </summary>
	void OnGUI()
	{
		if(mUserCars == null)
		{
			return;
		}
		
		if(WiiManager.pInstance != null)
		{
			if(!WiiManager.pIsRacing)
			{
				return;
			}
		}
		
		GUI.depth = 21;
		for(int i = 0; i < mUserCars.Count; i++)
		{
			if(GameManager.pInstance == null || GameManager.pInstance._FlashScreenTexture == null)
			{
				break;
			}
			
			PhysCar phys = mUserCars[i];
			if(phys.pFlashScreen <= 0.0f)
			{
				continue;
			}
			Rect cameraRect = phys.pCamera.camera.rect;
			
			if(phys.pFlashScreen > 0.0f)
			{
				phys.pFlashScreen -= GameManager.pInstance._FlashSpeed * Time.deltaTime;
			}
			
			Color col = new Color(1.0f, 1.0f, 1.0f, phys.pFlashScreen);
			GUI.color = col;
			
			if(cameraRect.height < 0.9f)
			{
				if(cameraRect.y < 0.3f)
				{
					cameraRect.y += 0.5f;
				}
				else
				{
					cameraRect.y -= 0.5f;
				}
			}
			
			Rect rect = new Rect(Screen.width * cameraRect.x, Screen.height * cameraRect.y, 
				Screen.width * cameraRect.width, Screen.height * cameraRect.height);
			GUI.DrawTexture(rect, GameManager.pInstance._FlashScreenTexture);
		}
		
		
		// The FPS box and standings list appear only in the test scene, with no PlayerManager and
		// a test kart set.
		if(PlayerManager.pInstance != null || _PlayerCar == null)
		{
			return;
		}
		
		Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		GUI.color = color;
		
		Rect boxRect = new Rect(10, 10, 190, 30);
		GUI.Box(boxRect, " FPS: " + 1.0f / Time.smoothDeltaTime);
		
		
		GUIStyle boxStyle = new GUIStyle();
		boxStyle.alignment = TextAnchor.UpperLeft;
		string activeCars = "Standing: \n";
		for(int i = 0; i < mPhysCars.Count; i++)
		{
			activeCars = activeCars + mPhysCars[i].pPosition + " : " + mPhysCars[i].name + "\n";
		}
		
		Rect actCarsBoxRect = new Rect(10, 310, 190, 430);
		GUI.Box(actCarsBoxRect, activeCars, boxStyle);
	}
	
	/// <summary>
	/// Scales each car's race time to the full race distance: time times (spline length times laps)
	/// divided by distance covered. A car that drove 800 units in 40 seconds on a 500-unit spline
	/// with 2 laps gets 1000 times 40 over 800, so 50 seconds. Cars are then sorted by that time,
	/// or by distance in survival, where AI cars from index _NumLapsInSurvivalMode on are
	/// eliminated.
	/// </summary>
	private void FakeResultsForAI()
	{
		float splineLenght = PathManager.GetSplineLength(0) * _NumLaps;
		
		for(int i = 0; i < mPhysCars.Count; i++)
		{
			mPhysCars[i].pRaceTime = (splineLenght * mPhysCars[i].pRaceTime) / mPhysCars[i].pDistanceCovered;
		}
		
		PhysCarComparer physComparer = new PhysCarComparer();
		if(GameManager.pGameMode == GameModes.SURVIVAL)
		{
			physComparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.DISTANCE_COVERED;
		}
		else
		{
			physComparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.RACE_TIME;
		}
		
		mPhysCars.Sort(physComparer);
		
		if(GameManager.pGameMode == GameModes.SURVIVAL)
		{
			for(int i = _NumLapsInSurvivalMode; i < mPhysCars.Count; i++)
			{
				if(mPhysCars[i].pType == Vehicle.Type.AI && mPhysCars[i].pIsEliminated == false)
				{
					mPhysCars[i].OnEliminated();
				}
			}
		}
	}
	
	/// <summary>
	/// In a collection race the first listed car is stopped at once; otherwise each car moves
	/// toward its stop position at 15 units per second and stops within 2 units. At most one car is
	/// removed per frame, and cars after it are not moved that frame.
	/// </summary>
	private void NavigateGameCompletedCars()
	{
		for(int i = 0; i < mGameCompletedCars.Count; i++)
		{
			Vehicle phys = mGameCompletedCars[i];
			
			if(GameManager.pGameMode == GameModes.COLLECTION_RACE)
			{
				phys.StopGame(true);
				
				mGameCompletedCars.RemoveAt(i);
				break;
			}
			
			Vector3 dir = (phys.pStopPosition - phys.transform.position).normalized;
			phys.transform.position += dir * 15.0f * Time.deltaTime;
			
			if(Vector3.Distance(phys.transform.position, phys.pStopPosition) < 2)
			{
				phys.StopGame(true);
				
				mGameCompletedCars.RemoveAt(i);
				break;
			}
		}
	}
	
	/// <summary>
	/// Called at the end of every running Update, after ranking.
	/// </summary>
	private void UpdateUIOfAllKarts()
	{
		for(int i = 0; i < mPhysCars.Count; i++)
		{
			mPhysCars[i].UpdateUI();
		}
	}
	
	/// <summary>
	/// Filled in Start for time attack and sorted by name in SetupCheckPosts.
	/// </summary>
	private List<CheckPoint> mCheckPoints = null;
	/// <summary>
	/// Cycles through 0..mCheckPoints.Count-1 in EnableNextCheckPoint; RestartLevel sets it back to
	/// 0.
	/// </summary>
	private int mNextCheckPointId = 0;
	/// <summary>
	/// Counts every child under _CheckPosts, including those without a CheckPoint, sorts
	/// checkpoints by name and numbers them 0.. in that order; name order is by character, so
	/// "CP10" sorts before "CP2". Hard cuts each grace time by 2 seconds, medium by 1.
	/// </summary>
	private void SetupCheckPosts()
	{
		mNumOfCheckPostsToPass = _CheckPosts.GetChildCount();
		Debug.LogError("mNumOfCheckPostsToPass : " + mNumOfCheckPostsToPass);
		mCheckPoints.Sort(delegate(CheckPoint cp1, CheckPoint cp2) { return cp1.name.CompareTo(cp2.name);});
	
		for(int i = 0; i < mCheckPoints.Count; i++)
		{
			mCheckPoints[i]._Id = i;
		}
		
		for(int i = 0; i < mCheckPoints.Count; i++)
		{
			if(GameManager.pDifficulty == Difficulty.HARD)
			{
				mCheckPoints[i]._GraceTime -= 2.0f;
			}
			else if(GameManager.pDifficulty == Difficulty.MEDIUM)
			{
				mCheckPoints[i]._GraceTime -= 1.0f;
			}
		}
	}
	
	/// <summary>
	/// Linear search by _Id; returns null when no checkpoint has that id.
	/// </summary>
	public CheckPoint GetCheckPointWithID(int id)
	{
		foreach(CheckPoint cp in mCheckPoints)
		{
			if(cp._Id == id)
			{
				return cp;
			}
		}
		return null;
	}
	
	public int GetNumCheckPoints()
	{
		return mCheckPoints.Count;
	}
	
	/// <summary>
	/// Advances mNextCheckPointId with wrap-around (with 5 checkpoints, 4 becomes 0), clears _Used
	/// and rewrites _Id of that checkpoint, then activates only the checkpoints whose _Id equals
	/// the id argument and deactivates the rest.
	/// </summary>
	public void EnableNextCheckPoint(int id)
	{
		int current = mNextCheckPointId;
		mNextCheckPointId++;
		
		if(mNextCheckPointId >= mCheckPoints.Count)
		{
			mNextCheckPointId = 0;
		}
		
		Debug.LogError("mNextCheckPointId : " + mNextCheckPointId);
		mCheckPoints[mNextCheckPointId]._Used = false;
		mCheckPoints[mNextCheckPointId]._Id = mNextCheckPointId;
		
		Debug.LogError("Reached : " + mCheckPoints[current].name + ", Going to : " + mCheckPoints[mNextCheckPointId].name);
		
		foreach(CheckPoint cp in mCheckPoints)
		{
			if(cp._Id == id)
			{
				cp.gameObject.SetActiveRecursively(true);
			}
			else
			{
				cp.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// For each NavigationPath, an ENTRY path gets its start node as the node of path 0 nearest its
	/// transform and its resume node as the node of path 0 nearest its own last node; an EXIT path
	/// gets the nearest path-0 node in front of its transform as its resume node.
	/// </summary>
	private void SetupUserShortcuts()
	{
		Component[] shortcutScripts = FindObjectsOfType(typeof(NavigationPath)) as Component[];
		
		foreach(Component shortcutScript in shortcutScripts)
		{
			NavigationPath path = shortcutScript as NavigationPath;
			if(path != null)
			{
				if(path._Type == NavigationPath.Type.ENTRY)
				{
					path.pStartNodeIndex = GetNearestNodeFor(path.transform, 0, false);
				
					int nodeIndex = PathManager.GetNodeCount(path._PathID) - 1;
					Vector3 nodePos = PathManager.GetNodePosition(path._PathID, nodeIndex); 
					path.pResumeNodeIndex = GetNearestNodeFor(nodePos, 0);
				}
				else if(path._Type == NavigationPath.Type.EXIT)
				{
					path.pResumeNodeIndex = GetNearestNodeFor(path.transform, 0, true);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns -1 for a null transform or when no node qualifies; with forwardOnly, a closer node
	/// is skipped unless GameUtilities.IsAtFront accepts it for t.
	/// </summary>
	private int GetNearestNodeFor(Transform t, int pathID, bool forwardOnly)
	{
		if(t != null)
		{
			int nodeCount = PathManager.GetNodeCount(pathID);
			
			int nearestIndex = -1;
			float nearest = Mathf.Infinity;
			
			for(int i = 0; i < nodeCount; i++)
			{
				float distance = Vector3.Distance(t.position, PathManager.GetNodePosition(pathID, i));
				if(distance < nearest)
				{
					if(forwardOnly)
					{
						if(!GameUtilities.IsAtFront(t, PathManager.GetNodePosition(pathID, i)))
						{
							continue;
						}
					}
					nearest = distance;
					nearestIndex = i;
				}
			}
			return nearestIndex;
		}
		return -1;
	}
	
	/// <summary>
	/// Same search without a direction filter; an empty path returns -1, and on equal distances the
	/// earlier node is kept.
	/// </summary>
	public int GetNearestNodeFor(Vector3 position, int pathID)
	{
		int nodeCount = PathManager.GetNodeCount(pathID);
		
		int nearestIndex = -1;
		float nearest = Mathf.Infinity;
		
		for(int i = 0; i < nodeCount; i++)
		{
			float distance = Vector3.Distance(position, PathManager.GetNodePosition(pathID, i));
			if(distance < nearest)
			{
				nearest = distance;
				nearestIndex = i;
			}
		}
		return nearestIndex;
	}
	
	/// <summary>
	/// Run by RestartLevel before the cars restart; gives every ObPickups in the scene an elapsed
	/// time of 20000.
	/// </summary>
	private void ResetPowerupsAndCollectibles()
	{
		Object[] objs = FindObjectsOfType(typeof(ObPickups));
		ObPickups obPickup;
		foreach(Object obj in objs)
		{
			obPickup = (ObPickups)obj;
			if(obPickup != null)
			{
				obPickup.pElapsedTime = 20000.0f;
			}
		}
	}
	
	/// <summary>
	/// Removes what the mode does not use: race modes drop collectibles and check posts, collection
	/// race drops powerups and check posts, and time attack drops collectibles and powerups.
	/// </summary>
	private void DestroyObjects()
	{
		if(GameManager.pGameMode == GameModes.SINGLERACE || GameManager.pGameMode == GameModes.SURVIVAL || GameManager.pGameMode == GameModes.GRAND_PRIX)
		{
			if(_Collectibles != null)
			{
				Destroy(_Collectibles.gameObject);
			}
			
			if(_CheckPosts != null)
			{
				Destroy(_CheckPosts.gameObject);
			}
		}
		else if(GameManager.pGameMode == GameModes.COLLECTION_RACE)
		{
			if(mPowerups != null)
			{
				Destroy(mPowerups.gameObject);
			}
			
			if(_CheckPosts != null)
			{
				Destroy(_CheckPosts.gameObject);
			}
		}
		else if(GameManager.pGameMode == GameModes.TIMEATTACK)
		{
			if(_Collectibles != null)
			{
				Destroy(_Collectibles.gameObject);
			}
			
			if(mPowerups != null)
			{
				Destroy(mPowerups.gameObject);
			}
		}
	}
}
