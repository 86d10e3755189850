using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Ai Manager for Modual Racing
/// </summary>
public class AiManager : MonoBehaviour
{
	#region Enums
	public enum AIType
	{
		SPLINE = 0,
		NODE = 1
	}
	#endregion
	#region Public Attributes
	#region Class 
	
	/// <summary>
	/// These counts are static, so one race's difficulty settings carry over to the next unless
	/// Init sets them again.
	/// </summary>
	public static byte mNumGoodAI = 2;
	public static byte mNumBadAI = 2;
	public static byte mNumUglyAI = 2;
	public AiProperties[] _AiProperties = new AiProperties[3];
	#endregion
	// Spline to be followed
	public Transform _RaceSpline; 
	// Ai prefabs
	public GameObject	   _AiCar;
	// Name tags for characters
	public GameObject _TextMesh;
	// To Split / Node Ai Behaviour
	public AIType _AiType;
	
	public bool _EnableDebug = false;
	
	// Cam to follow the ai
	public CaAvatarCam _Camera = null;
    #endregion

    #region Properties	
/// <summary>
/// Gets the all ai cars.
/// </summary>
/// <value>
/// The all ai cars.
/// </value>
	public static List<AiBehaviour> pAllAiCars
	{
		get
		{
			UtDebug.Assert(mInstance != null, " No Ai Manger found!!");
			return mInstance.mAllCars;
		}
	}

	public static bool pNodeSearch
	{
		get
		{
			return mInstance.mNodeSearchGoing;
		}
		set
		{
			mInstance.mNodeSearchGoing = value;
		}
	}

	public static float[] pPlayerOnSpline
	{
		get
		{
			return mInstance.mPlayerDistOnSpline;
		}
	}
	#endregion

	#region Data Members 

	public static AiManager mInstance;
	int mCurCamAi = 0;
    float[] mPlayerDistOnSpline = new float[4];

    bool mInitialized = false;
	List<AiBehaviour> mAllCars;
	
	[System.NonSerialized]
	public bool mNodeSearchGoing = false;

	[System.NonSerialized]
	public Component[] mArcadeTargetArr = null;
    #endregion

	void Awake()
	{
		UtDebug.Assert(mInstance == null, " More than one AIManger deifined!");
		mInstance = this;
	}

	// Use this for initialization
	void Start()
	{
		UtDebug.Assert(_AiCar != null, " Ai object is not defined!!");

	}

	/// <summary>
	/// The per-class counts are set again on every call, even when cars are already spawned.
	/// Everything after the flag runs only once per manager.
	/// </summary>
	public void Init()
	{
		//Get the number of Ai cars according to HUMAN players
		if (PlayerManager.pIsSinglePlayer)
		{
			if (GameManager.pDifficulty == Difficulty.HARD)
            {
                mNumGoodAI = 3;
                mNumBadAI = 1;
                mNumUglyAI = 1;
            }
            else if (GameManager.pDifficulty == Difficulty.MEDIUM)
            {
                mNumGoodAI = 1;
                mNumBadAI = 3;
                mNumUglyAI = 1;
            }
            else if (GameManager.pDifficulty == Difficulty.EASY)
            {
                mNumGoodAI = 0;
                mNumBadAI = 2;
                mNumUglyAI = 3;
            }
		}

		if (mInitialized == true)
			return;
		
		mInitialized = true;
		
		mAllCars = new List<AiBehaviour>();
				
		int humanCount = 0;
		if (PlayerManager.pInstance != null)
		{
            humanCount = PlayerManager.pNumPlayers;
		}
        
		Transform _SpawnPoint = LevelManager.pInstance._SpawnPointsTransform;
		
        // With no AI cars on a spline track, only the waypoints are built, so paths still exist
        // for the human karts.
        if (LevelManager.pInstance._NumAiCars <= 0 && _AiType == AIType.SPLINE)
        {
            GetWaypoints();
            return;
        }

        if (LevelManager.pInstance._NumAiCars != 0)
        {
            // Spawn points are numbered children. The first one after the humans gets the base AI
            // prefab, for example humans 2 gives child "3".
            _SpawnPoint = _SpawnPoint.FindChild((humanCount + 1).ToString());
            _AiCar.transform.position = _SpawnPoint.position;
            _AiCar.transform.rotation = _SpawnPoint.rotation;
        }
		if (_AiType == AIType.SPLINE)
		{
			UtDebug.Assert(_RaceSpline != null, " Spline is not defined!!");
	        GetWaypoints();
			SetupTrackAi ();
		}
		else if (_AiType == AIType.NODE)
		{
			SetupNodeAi();
		}
		
		// Update the camera aqcording to the status of the race (Spectator cam)
		if (_Camera != null)
		{
			_Camera.Init();
		}
	}
	
	void GetWaypoints()
	{
        PathManager.pInitialized = false;
		if (_RaceSpline != null && _AiType == AIType.SPLINE)
		{
			PathManager.pInstance.PushNodeInList(_RaceSpline.gameObject);
			PathManager.pInitialized = true;
            ShortcutPath.GenerateShortCutNodeData();
        }
	}

    /// <summary>
    /// Without a PlayerManager the list holds exactly aiCount characters. With one, it holds all 16
    /// except those the humans picked. In a Grand Prix after the first race, it takes the saved
    /// lane order instead of a shuffle.
    /// </summary>
    List<Characters> GetValidCharacters(int aiCount)
    {
        List<Characters> _charList = new List<Characters>();

        if (PlayerManager.pInstance != null)
        {
            int humanCount = PlayerManager.pNumPlayers;
            List<Characters> _usedChars = new List<Characters>();
            for (int p = 0; p < humanCount; p++)
            {
                _usedChars.Add(PlayerData.GetPlayerCharacter(p));
            }

            for (int i = 0; i < (int)Characters.END; i++)
            {
                Characters _nextChar = (Characters)i;

                if (!_usedChars.Contains(_nextChar))
                {
                    _charList.Add(_nextChar);
                }
            }
        }
        else
        {
            for (int i = 0; i < aiCount; i++)
            {
                _charList.Add((Characters)i);
            }
        }

        // For GP, always get the exact ordering so that all the lanes are respected
        if (GameManager.pGameMode == GameModes.GRAND_PRIX && UiGrandPrix.pGrandPrixIdx != 0)
        {
            _charList.Clear();
            // Skips the six vehicle slots marked USER or END, so the order lines up with the AI
            // spawn order.
            for (int iVehicle = 0; iVehicle < 6; iVehicle++)
            {
                if (Vehicle.GetVehicleTypeAt(iVehicle) == Vehicle.Type.USER
                    || Vehicle.GetVehicleTypeAt(iVehicle) == Vehicle.Type.END)
                    continue;
                _charList.Add(Vehicle.GetCharacterAt(iVehicle));
            }
        }
        else
        {
            GameUtilities.Shuffle<Characters>(ref _charList);
        }

        return _charList;
    }

    /// <summary>
    /// Same rules as the character list, with 18 kart types.
    /// </summary>
    List<KartType> GetValidKarts(int aiCount)
    {
        List<KartType> _kartList = new List<KartType>();

        if (PlayerManager.pInstance != null)
        {
            int humanCount = PlayerManager.pNumPlayers;
            List<KartType> _usedKarts = new List<KartType>();
            for (int p = 0; p < humanCount; p++)
            {
                _usedKarts.Add(PlayerData.GetPlayerKart(p));
            }

            for (int i = 0; i < (int)KartType.END; i++)
            {
                KartType _nextKart = (KartType)i;

                if (!_usedKarts.Contains(_nextKart))
                {
                    _kartList.Add(_nextKart);
                }
            }
        }
        else
        {
            for (int i = 0; i < aiCount; i++)
            {
                _kartList.Add((KartType)i);
            }
        }

        // For GP, always get the exact ordering so that all the lanes are respected
        if (GameManager.pGameMode == GameModes.GRAND_PRIX && UiGrandPrix.pGrandPrixIdx != 0)
        {
            _kartList.Clear();
            for (int iVehicle = 0; iVehicle < 6; iVehicle++)
            {
                if (Vehicle.GetVehicleTypeAt(iVehicle) == Vehicle.Type.USER
                    || Vehicle.GetVehicleTypeAt(iVehicle) == Vehicle.Type.END)
                    continue;
               _kartList.Add(Vehicle.GetKartAt(iVehicle));
            }
        }
        else
        {
            GameUtilities.Shuffle<KartType>(ref _kartList);
        }

        return _kartList;
    }

	void InstantiateAiCars()
	{
		Transform _SpawnPoint = LevelManager.pInstance._SpawnPointsTransform;
		
        // Counts the humans plus one, so it is also the first AI spawn number. For 2 humans it is
        // 3, AI cars are 6 - 2 = 4, and spawns 3 to 6 are used.
        int humanCount = ( (PlayerManager.pInstance != null) ? PlayerManager.pNumPlayers+1 : 1);
	 
		if(GameManager.pInstance == null)
		        LevelManager.pInstance._NumAiCars = 5 - (humanCount-1);
		else
			LevelManager.pInstance._NumAiCars = 6 - (humanCount-1);
						    	
		int totalAiCount = LevelManager.pInstance._NumAiCars;
		int endAiIndex = humanCount + LevelManager.pInstance._NumAiCars;
        
        List<KartType> _kartList = GetValidKarts(totalAiCount);
        List<Characters> _charList = GetValidCharacters(totalAiCount);
        
		GameObject aiCarPref = _AiCar;
        KartType _kartType = KartType.END;

        for (int iSpawn = humanCount; iSpawn < endAiIndex; ++iSpawn)
        {
   			// Make the code read easier to understand
   			Transform _iSpawnPoint = _SpawnPoint.FindChild(iSpawn.ToString());
   			
			// A missing spawn point skips that AI car. Its list index stays tied to iSpawn, so the
			// later cars still get their own kart and character.
			if ( null == _iSpawnPoint )
			{
				Debug.LogError("Could not find Spawn point : " +iSpawn);
				continue;			  
			}

            if (PlayerManager.pInstance != null)
            {
                // Without a PlayerManager, every car uses the base prefab and the default kart
                // type.
                _kartType = _kartList[iSpawn - humanCount];
                GameManager.KartInfo  kart = GameManager.pInstance.GetKart(_kartType);
                aiCarPref = kart._AiKart;
            }

			GameObject _iAiCar = Instantiate(aiCarPref, _iSpawnPoint.position, _iSpawnPoint.rotation ) as GameObject;

            Characters _aiChar = _charList[iSpawn - humanCount];

            GameManager.AddCharacterToKart(_iAiCar.transform, _aiChar);

            //Name them based on spawnpoint
            _iAiCar.name =  _AiCar.name + (iSpawn + 1 - humanCount);

			//If you have not defined a cam avatar assiging the ai cars to cam
			if (_Camera != null && _Camera._Avatar == null)
			{
				_Camera._Avatar = _iAiCar;
			}
			
			AiPhysCar _aiScript = _iAiCar.GetComponent(typeof(AiPhysCar)) as AiPhysCar;
			
			if( null == _aiScript )
			{
				Debug.LogError("Failed to find AiPhysCar component for ai car");
				continue;			
			}

			_aiScript.Init();
            _aiScript.pKartType = _kartType;
            _aiScript.pCharacter = _aiChar;
			mAllCars.Add(_aiScript);
		}
    }
	
    #region Spline Ai Behaviour
	void SetupTrackAi()
	{
		InstantiateAiCars();
	}
    #endregion
	
    #region Node Ai Behaviour
	void SetupNodeAi()
	{
		InstantiateAiCars();
	}
    #endregion	
	
    #region Camera
    // Update is called once per frame
	void Update () 
	{
		// The camera toggle works only in the editor.
		if (!Application.isEditor)
		{
			return;
		}
		
		WiiRemote remote = WiiInput.GetControllerState(0);
		
		// Toggle trough the camera
		if (Input.GetKeyUp(KeyCode.Q) || remote.GetButtonDown(WiiButton.RemoteButton1))
		{
			if (_Camera != null)
			{
				// Disable all the cams
				for (int i =0; i < Camera.allCameras.Length; ++i)
				{
					Camera.allCameras[i].gameObject.SetActiveRecursively(false);
				}

			    _Camera.gameObject.SetActiveRecursively(true);
				
				// Cycles the debug camera through the AI cars. This needs at least one car
				// spawned.
				_Camera._Avatar = mAllCars[mCurCamAi++].gameObject;
				
				if (mCurCamAi >= mAllCars.Count)
				{
					mCurCamAi = 0;
				}
			}
		}
	}
    #endregion	
	
	// Get the performance properties according to the class
	public AiProperties GetAiProperties(AiClass inAiType)
	{
		//For multiplayer ai is of type GOOD for hard difficulty, BAD for medium and UGLY for easy, ignore the properties value set for other player counts
        if (PlayerManager.pIsSinglePlayer == false)
        {
			if (GameManager.pDifficulty == Difficulty.HARD)
	            inAiType = AiClass.GOOD;
	        else if (GameManager.pDifficulty == Difficulty.MEDIUM)
	            inAiType = AiClass.BAD;
	        else
	            inAiType = AiClass.UGLY;
		}
		
		//For Konami Race AI is always Ugly. ignore the properties value set for other player counts
		if (GameManager.pGameMode == GameModes.GAME_KONAMI)
		    inAiType = AiClass.UGLY;

		//For Custom race  AI is always Ugly. ignore the properties value set for other player counts
		if (GameManager.pInstance == null)
		    inAiType = AiClass.UGLY;

		// If no entry matches the class, a new AiProperties with its default values is returned.
		AiProperties _aiPropItem = new AiProperties();
	
		for (int i = 0; i < _AiProperties.Length; ++i)
		{
			if (_AiProperties[i]._Class == inAiType)
			{
				_aiPropItem = _AiProperties[i];
				break;
			}
		}
		
		return _aiPropItem;
	}    
}
