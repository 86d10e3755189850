/*
 * Runs one race session from scene load to results. Awake registers the static instance and
 * removes the load screen. Start builds a scene name from the stored theme and track id, loads it
 * additively and applies fog and ambient settings. Update then polls each frame until a
 * LevelManager exists, and runs setup once in a fixed order: find the per-player UI, spawn karts
 * and drivers, assign camera viewports, compute medal thresholds, start the pan or countdown, and
 * destroy unused UI layouts. The public methods for countdown, messages, scores, restart and end
 * of game all rely on the static UI root and LevelManager captured during that setup.
 */
using System;
using UnityEngine;

public sealed class GameManager : MonoBehaviour
{
	#region Constants
	public const int MAX_PLAYERS = 8;
	/// <summary>
	/// Sizes mUiGameInstance; ShowGameUI only walks the slots when the array length equals this
	/// value.
	/// </summary>
	public const int MAX_HUMAN_PLAYERS = 4;
	#endregion

	#region Member Variables
	public Texture		_FlashScreenTexture;
	public float		_FlashSpeed	= 0.3f;
	public CharacterInfo[] _CharacterInfo;
	public KartInfo[]	_KartInfo;
	public GameObject	_DefaultKart;

	/// <summary>
	/// Gates the one-time setup in Update so that it runs on the first frame a LevelManager is
	/// found and never again.
	/// </summary>
	private bool		mIsLocationLoaded;
	/// <summary>
	/// Makes the camera pan play only on the first StartGame; later calls, such as from
	/// RestartGame, go straight to the countdown.
	/// </summary>
	private bool		mIsPanningDone;
	private string		mLocation = "";

	// The game scoring variables
	public int			PercentageForGold	= 90;
	/// <summary>
	/// SetupRequiredScores applies the silver and bronze percentages to the checkpoint count; the
	/// gold threshold there is the full count.
	/// </summary>
	public int			PercentageForSilver	= 75;
	public int			PercentageForBronze	= 50;

	// Grand Prix scoring points
	public int[]		_GrandPrixPts = new int[]{ 10, 8, 6, 5, 4, 3, 2, 1 };
	/// <summary>
	/// END serves as the "no item" value; GetCurrentCollectibleItem returns it for unknown names,
	/// and GetCurrentCollectibleItemName returns an empty string for it.
	/// </summary>
	private CollectibleItems mCurrentCollectibleItem = CollectibleItems.END;

	// In-game UI
	private UiGameInstance[]	mUiGameInstance = new UiGameInstance[MAX_HUMAN_PLAYERS];
	#endregion

	#region Structures
	[Serializable]
	public class KartInfo
	{
		public KartType	_KartName;
		public GameObject _PlayerKart;
		public GameObject _AiKart;
	}
	
	[Serializable]
	public class CharacterInfo
	{
		public Characters	_Character;
		public GameObject	_CharacterObject;
	}
	#endregion

	#region Static member variables
	private static GameManager mInstance = null;
	private static GameObject mUiGameInstanceObject = null;
	/// <summary>
	/// Each PersistInt holds a menu selection under a string key with the given default; the static
	/// properties below cast these to and from their enums, so a track id of -1 or an enum of END
	/// means nothing was chosen.
	/// </summary>
	private static PersistInt mTrackId		= new PersistInt("Fu_mTrackId", -1);
	private static PersistInt mSelectedTheme= new PersistInt("Fu_mSelectedTheme", (int)Themes.END);
	private static PersistInt mGameMode		= new PersistInt("Fu_mGameMode", (int)GameModes.END);
	private static PersistInt mDifficulty	= new PersistInt("Fu_mDifficulty", (int)Difficulty.END);
	private static PersistInt mCharacters	= new PersistInt("Fu_mCharacters", (int)Characters.END);
	/// <summary>
	/// Null until Update finds the loaded level, so SetupPlayers, StopGame and RestartLevel can
	/// only run after that point.
	/// </summary>
	private static LevelManager mLevelManager;

	/// <summary>
	/// Static thresholds written by SetupRequiredScores and read by ShowMessage; modes that
	/// SetupRequiredScores does not handle keep whatever values were last set.
	/// </summary>
	public static int	mMinScoreForGold	= 0;
	public static int	mMinScoreForSilver = 0;
	public static int	mMinScoreForBronze = 0;
	#endregion

	#region Static properties
	public static GameObject pUiGameInstanceObject
	{
		get
		{
			return mUiGameInstanceObject;
		}
	}
	
	public static LevelManager pLevelManager
	{
		get
		{
			return mLevelManager;
		}
	}

	public UiGameInstance[] pUiGameInstance
	{
		get
		{
			return mUiGameInstance;
		}
	}

	public static GameManager pInstance
	{
		get
		{
			return mInstance;
		}
	}

	public static int pTrackId
	{
		get
		{
			return mTrackId.pValue;
		}
		set
		{
			mTrackId.pValue = value;
		}
	}

	public static GameModes pGameMode
	{
		get
		{
			return (GameModes)mGameMode.pValue;
		}
		set
		{
			mGameMode.pValue = (int)value;
		}
	}

	public static Themes pSelectedTheme
	{
		get
		{
			return (Themes)mSelectedTheme.pValue;
		}
		set
		{
			mSelectedTheme.pValue = (int)value;
		}
	}

	public static Difficulty pDifficulty
	{
		get
		{
			return (Difficulty)mDifficulty.pValue;
		}
		set
		{
			mDifficulty.pValue = (int)value;
		}
	}

	public static Characters pCharacters 
    {
		get
		{
			return (Characters)mCharacters.pValue;
		}
		set 
        {
			mCharacters.pValue = (int)value;
		}
	}

	public string pLocation
	{
		get
		{
			return mLocation;
		}
		set
		{
			mLocation = value;
		}
	}

	public CollectibleItems	pCurrentCollectibleItem
	{
		get
		{
			return mCurrentCollectibleItem;
		}
		set
		{
			mCurrentCollectibleItem = value;
		}
	}
	#endregion

	#region MonoBehaviour
	/// <summary>
	/// Loading the location first and then applying render settings means both depend only on the
	/// stored theme and track id, not on the level having finished loading.
	/// </summary>
	void Start()
    {
		WiiManager.pIsInGame = true;
		WiiCursorManager.pShowCursor = false;
		UiPauseMenu.pGameManagerInstance = this;
		SetupLocation();
		SetupRenderSettings();
	}

	/// <summary>
	/// Sets a default ambient colour first, so it remains in place when there is no
	/// FogCameraSettings, no matching entry or fog is off. Fog colour, density and the entry's
	/// ambient colour override it only when that entry enables fog. When no entry is found,
	/// RenderSettings.fog is left unchanged.
	/// </summary>
	public void SetupRenderSettings()
	{
		Color ambientLight = new Color(0.73f, 0.8f, 0.82f);
		RenderSettings.ambientLight = ambientLight;
		if(FogCameraSettings.pInstance != null)
		{
			FogCameraSettings.FogSetting fogSetting = FogCameraSettings.pInstance.GetFogSetting(pSelectedTheme, pTrackId);
			if(fogSetting != null)
			{
				RenderSettings.fog = fogSetting._IsEnabled;
				if(fogSetting._IsEnabled)
				{
					RenderSettings.fogColor = fogSetting._FogColor;
					RenderSettings.fogDensity = fogSetting._FogDensity;
					RenderSettings.ambientLight = fogSetting._AmbientLight;
				}
			}
		}
	}

	void Awake()
    {
        mInstance = this;
		RsResourceManager.DestroyLoadScreen();
	}

	/// <summary>
	/// The scene name comes from the theme's enum name plus the track. For example, track 2 gives
	/// "&lt;theme&gt;Track2", while track id 5 gives "&lt;theme&gt;Arena". Update later detects the
	/// finished load by finding its LevelManager.
	/// </summary>
	void SetupLocation()
	{
		if(pTrackId != 5)
		{
			pLocation = pSelectedTheme.ToString() + "Track" + pTrackId;
		}
		else
		{
			pLocation = pSelectedTheme.ToString() + "Arena";
		}
		Debug.LogError("LOADING LEVEL: " + pLocation);
		RsResourceManager.LoadLevelAdditive(pLocation);
	}

	void StopEngineSounds()
	{
		if(SoundManager.pInstance != null)
		{
			SoundManager.pInstance.ClearEngineSounds();
		}
	}

	/// <summary>
	/// Falls back to the first entry when no kart type matches. It throws if _KartInfo is empty, or
	/// if it is null, which it becomes at the end of CreatePlayers.
	/// </summary>
	public KartInfo	GetKart(KartType kartName)
	{
		foreach(KartInfo info in _KartInfo)
		{
			if(info._KartName == kartName)
			{
				return info;
			}
		}
		return _KartInfo[0];
	}

	/// <summary>
	/// AddCharacterToKart reaches this through pInstance, so it depends on _CharacterInfo not yet
	/// being cleared by CreatePlayers; with no match it falls back to the first entry.
	/// </summary>
	CharacterInfo GetCharacter(Characters character)
	{
		foreach (CharacterInfo info in _CharacterInfo) 
        {
			if(info._Character == character)
			{
				return info;
			}
		}
		return _CharacterInfo[0];
	}

	/// <summary>
	/// For each player index, instantiates the chosen kart prefab into PlayerData.mKartObj,
	/// attaches the chosen driver, and copies kart type and character onto its PhysCar when
	/// present. It then lets LevelManager set the players up, so mLevelManager must already be
	/// assigned.
	/// </summary>
	void CreatePlayers()
	{
        if (PlayerManager.pInstance == null) { return; }
		int numPlayers = PlayerManager.pNumPlayers;

		for(int playerCounter = 0; playerCounter < numPlayers; playerCounter++)
		{
			KartInfo kart = GetKart(PlayerData.GetPlayerKart(playerCounter));

			// Create kart
			PlayerData.mKartObj[playerCounter] = Instantiate(kart._PlayerKart) as GameObject;

			// Create driver
			AddCharacterToKart(PlayerData.mKartObj[playerCounter].transform, PlayerData.GetPlayerCharacter(playerCounter));

			PhysCar physCar = PlayerData.mKartObj[playerCounter].GetComponent(typeof(PhysCar)) as PhysCar;
			if(physCar != null)
			{
				physCar.pKartType = PlayerData.GetPlayerKart(playerCounter);
				physCar.pCharacter = PlayerData.GetPlayerCharacter(playerCounter);
			}
		}

		mLevelManager.SetupPlayers();

		// Release resources
		_DefaultKart = null;
		_KartInfo = null;
		_CharacterInfo = null;
	}

	/// <summary>
	/// Uses the GameManager character table when an instance exists, and otherwise LevelManager's
	/// _Driver prefab; it returns with nothing added if neither applies. The kart must have a
	/// "Colliders/DriverNode" child, since driverNode is used without a null check.
	/// </summary>
	public static void AddCharacterToKart(Transform kartTransform, Characters character)
	{
		Transform driverNode = kartTransform.FindChild("Colliders/DriverNode");
		GameObject characterObj = null;

		if(pInstance != null)
		{
			CharacterInfo characterInfo = pInstance.GetCharacter(character);
			characterObj = Instantiate(characterInfo._CharacterObject) as GameObject;
		}
		else if(LevelManager.pInstance != null && LevelManager.pInstance._Driver != null)
		{
			characterObj = Instantiate(LevelManager.pInstance._Driver) as GameObject;
		}

		if(characterObj == null)
		{
			return;
		}
		
		characterObj.name = "Driver";
		characterObj.transform.position = driverNode.position;
		characterObj.transform.forward = driverNode.forward;
		// World position and facing are set before parenting, so the driver keeps DriverNode's
		// pose and becomes a sibling of DriverNode under its parent.
		characterObj.transform.parent = driverNode.parent;
	}

	/// <summary>
	/// Fills one UiGameInstance slot per player from a layout chosen by player count and aspect
	/// ratio; an aspect of 1.34 or more counts as widescreen, so 16:9 (1.78) does and 4:3 (1.333)
	/// does not. For example, three players on widescreen gives player 0 the object
	/// "PfUIGameInstance1/PfUiMultiSplitWS1". Layouts left disabled are later destroyed by
	/// DeleteUnwatedUI.
	/// </summary>
	void GetUi()
	{
		if(PlayerManager.pInstance == null) { return; }
		int numPlayers = PlayerManager.pNumPlayers;
		float screenAspectRatio = ((float)Screen.width / (float)Screen.height);
		bool isWidescreen = (screenAspectRatio < 1.34f) ? false : true;

		for(int counter = 0; counter < numPlayers; counter++)
		{
			GameObject	gameInstanceObj = null;
			string		playerGameInstanceName = "";

			if(numPlayers == 2)
			{
				playerGameInstanceName = isWidescreen ? ("PfUIGameInstance1/PfUiMultiSplitWSH" + (counter+1)) : ("PfUIGameInstance1/PfUiMultiSplitH" + (counter+1));
			}
			else if(numPlayers == 3 || numPlayers == 4)
			{
				playerGameInstanceName = isWidescreen ? ("PfUIGameInstance1/PfUiMultiSplitWS" + (counter+1)) : ("PfUIGameInstance1/PfUiMultiSplit" + (counter+1));
			}
			else
			{
				playerGameInstanceName = isWidescreen ? "PfUIGameInstance1/PfUiSinglePlayerWS" : "PfUIGameInstance1/PfUiSinglePlayer";
			}

			gameInstanceObj = GameObject.Find(playerGameInstanceName);
			if(gameInstanceObj != null)
			{
				mUiGameInstance[counter] = gameInstanceObj.GetComponent(typeof(UiGameInstance)) as UiGameInstance;
				mUiGameInstance[counter].enabled = true;									
			}
			else
			{
				Debug.LogError("Could not find : " + playerGameInstanceName); 
			}
		}
		// This root object is where StartCountdown, ShowMessage, ShowScores and ShowEndGameUi look
		// up their components.
		mUiGameInstanceObject = GameObject.Find("PfUiGameInstance");
	}

	/// <summary>
	/// With more than one player, shows a horizontal bar across the middle of the screen, and adds
	/// a vertical bar for three or more players. Both objects must exist, since Find results are
	/// used without a null check.
	/// </summary>
	void ShowDivider()
	{
		int numPlayers = PlayerManager.pNumPlayers;
		if(!PlayerManager.pIsSinglePlayer)
		{
			GameObject		dividerObj = GameObject.Find("PfUIGameInstance1/PfUiDivider");
			GUITexture 		divider = dividerObj.GetComponent(typeof(GUITexture)) as GUITexture;
			divider.enabled = true;
			dividerObj.active = true;
			divider.transform.localScale = new Vector3(2, 0.02f, 0);
			divider.transform.localPosition = new Vector3(1, 0.005f, 0);

			if(numPlayers > 2)
			{
				dividerObj = GameObject.Find("PfUIGameInstance1/PfUiDividerV");
				divider = dividerObj.GetComponent(typeof(GUITexture)) as GUITexture;
				divider.enabled = true;
				dividerObj.active = true;
				divider.transform.localScale = new Vector3(0.01f, 2, 0);
				divider.transform.localPosition = new Vector3(0.005f, 1, 0);
			}
		}
	}

	/// <summary>
	/// Gives each kart's "Eye" camera a normalized viewport, where y = 0 is the bottom of the
	/// screen. With two players, player 0 takes the top half; with three or four, players 0 to 3
	/// take the top-left, top-right, bottom-left and bottom-right quadrants, so three players leave
	/// the bottom-right quadrant uncovered. Runs after CreatePlayers because it reads
	/// PlayerData.mKartObj.
	/// </summary>
	void SetCameras()
	{
		if(PlayerManager.pInstance == null) { return; }
		int		numPlayers = PlayerManager.pNumPlayers;
		Rect	cameraRect = new Rect(0, 0, 0, 0);

		for(int playerCounter = 0; playerCounter < numPlayers; playerCounter++)
		{
			Transform eye = PlayerData.mKartObj[playerCounter].transform.FindChild("Eye");
			Camera camera = eye.GetComponent(typeof(Camera)) as Camera;
			camera.backgroundColor = Color.black;
			if(numPlayers == 2)
			{
				if(playerCounter == 0)
				{
					cameraRect = new Rect(0.0f, 0.5f, 1.0f, 0.5f);
				}
				else
				{
					cameraRect = new Rect(0.0f, 0.0f, 1.0f, 0.5f);
				}
			}
			else if(numPlayers == 4 || numPlayers == 3)
			{
				if(playerCounter == 0)
				{
					cameraRect = new Rect(0, 0.5f, 0.5f, 0.5f);
				}
				else if(playerCounter == 1)
				{
					cameraRect = new Rect(0.5f, 0.5f, 0.5f, 0.5f);
				}
				else if(playerCounter == 2)
				{
					cameraRect = new Rect(0, 0, 0.5f, 0.5f);
				}
				else if(playerCounter == 3)
				{
					cameraRect = new Rect(0.5f, 0, 0.5f, 0.5f);
				}
			}
			else
			{
				cameraRect = new Rect(0, 0, 1, 1);
			}
			camera.rect = cameraRect;
		}
		ShowDivider();
	}
	
	/// <summary>
	/// Disables every enabled camera, stops ambient sound, gives cursor control to player 0, clears
	/// the racing flags, stops the level, resets grand prix points and destroys the path data.
	/// </summary>
	public void EndGame()
	{
		DisableAllSceneCamera();
		BackgroundAudio.StopAmbientRacingSound();
		
		WiiCursorManager.SetPlayerInControl(0);
		UiPauseMenu.pGameManagerInstance = null;
		WiiManager.pIsRacing		= false;
		WiiManager.pIsInGame		= false;
		mLevelManager.StopGame();
		Vehicle.ResetGrandPrixPts();
		PathManager.Destroy();
	}

	/// <summary>
	/// StartGame runs before RestartLevel; once the pan has played, this goes straight to the
	/// countdown.
	/// </summary>
	public void RestartGame()
	{
		StartGame();
		mLevelManager.RestartLevel();
	}

	public void StartCountdown()
	{
		if(SoundManager.pInstance != null)
		{
			SoundManager.pInstance.StopTireScrub();
		}
		Countdown countdown = mUiGameInstanceObject.GetComponent(typeof(Countdown)) as Countdown;
		countdown.StartCountdown();
	}

	/// <summary>
	/// The first call pans when the level has a pan camera. Without a pan camera it counts down,
	/// and mIsPanningDone stays false.
	/// </summary>
	public void StartGame()
	{
		WiiCursorManager.pShowCursor = false;
		if(!mIsPanningDone && pLevelManager.pPanCamera != null)
		{
			pLevelManager.pPanCamera.StartPanning();
			mIsPanningDone = true;
		}
		else
		{
			StartCountdown();
		}
	}

	public void ShowEndGameUi()
	{
	    UiEndGame EndGameUI = mUiGameInstanceObject.GetComponent(typeof(UiEndGame)) as UiEndGame;
		EndGameUI.enabled = true;
	}

	/// <summary>
	/// Rows 0 to 2 show the gold, silver and bronze thresholds, or 1st to 3rd place, depending on
	/// mode. Collection races ask for the plural item name by passing 100. For example, a hard
	/// collection race with candies shows "Collect 50 Candies.". Other modes set no messages.
	/// </summary>
	public void ShowMessage()
	{
		// Show the Game Under Way.
		UiMessages messages = mUiGameInstanceObject.GetComponent(typeof(UiMessages)) as UiMessages;
		if(pGameMode == GameModes.TIMEATTACK)
		{
			string gold		= mMinScoreForGold + " checkpoints.";
			string silver	= mMinScoreForSilver + " checkpoints.";
			string bronze	= mMinScoreForBronze + " checkpoints.";
			
			messages.SetMessage(gold, 0);
			messages.SetMessage(silver, 1);
			messages.SetMessage(bronze, 2);
			messages.SetObjective("Pass through following number of checkpoints before the time runs out.");
		}
		else if(pGameMode == GameModes.COLLECTION_RACE)
		{
            string item = " " + GetCurrentCollectibleItemName(100);

			string gold	  = "Collect " + mMinScoreForGold + item + ".";
			string silver = "Collect " + mMinScoreForSilver + item + ".";
			string bronze = "Collect " + mMinScoreForBronze + item + ".";

			messages.SetMessage(gold, 0);
			messages.SetMessage(silver, 1);
			messages.SetMessage(bronze, 2);
			messages.SetObjective("Collect as many " + item + " as you can before the time " + "\n" + "runs out.");
		}
		else if(pGameMode == GameModes.SINGLERACE)
		{
			string first  = "1st Place";
			string second = "2nd Place";
			string third  = "3rd Place";
		
			messages.SetMessage(first, 0);
			messages.SetMessage(second, 1);
			messages.SetMessage(third, 2);
			messages.SetObjective("Finish in 1st, 2nd or 3rd place!");
		}
		else if(pGameMode == GameModes.SURVIVAL)
		{
			string first  = "1st Place";
			string second = "2nd Place";
			string third  = "3rd Place";
		
			messages.SetMessage(first, 0);
			messages.SetMessage(second, 1);
			messages.SetMessage(third, 2);
			messages.SetObjective("Finish in 1st, 2nd or 3rd place. The last player in each lap " + "\n"  + "will be eliminated.");
		}
		else if(pGameMode == GameModes.GRAND_PRIX)
		{
			string first  = "1st Place";
			string second = "2nd Place";
			string third  = "3rd Place";
		
			messages.SetMessage(first, 0);
			messages.SetMessage(second, 1);
			messages.SetMessage(third, 2);
			messages.SetObjective("Get enough points in each race to finish in top three positions.");
		}
	}

	/// <summary>
	/// Checks each slot for null, since GetUi only fills slots up to the player count.
	/// </summary>
	public void ShowGameUI(bool isShow)
	{
		if(mUiGameInstance != null && mUiGameInstance.Length == MAX_HUMAN_PLAYERS)
		{
			for(int counter = 0; counter < MAX_HUMAN_PLAYERS; counter++)
			{
				if(mUiGameInstance[counter] != null)
				{
					mUiGameInstance[counter].SetVisibility(isShow);
				}
			}
		}
	}

	/// <summary>
	/// Sound is stopped only when a SoundManager exists. Grand prix mode shows the result screen,
	/// and every other mode shows the score screen.
	/// </summary>
	public void ShowScores()
	{
		if(SoundManager.pInstance != null)
		{
			SoundManager.pInstance.StopTireScrub();
			SoundManager.StopPowerupPools();
			StopEngineSounds();
		}
		ShowGameUI(false);
		
		WiiManager.pIsRacing = false;
		if(pGameMode != GameModes.GRAND_PRIX)
		{
	   		UiScores ScoreUI = mUiGameInstanceObject.GetComponent(typeof(UiScores)) as UiScores;
			ScoreUI.enabled  = true;
			ScoreUI.ShowScreen();
		}
		else
		{
			UiResultScreen resultScreen = pUiGameInstanceObject.GetComponent(typeof(UiResultScreen)) as UiResultScreen;
			resultScreen.enabled = true;
			resultScreen.ShowScreen();
		}
	}
	
	/// <summary>
	/// Setup order matters here. CreatePlayers needs mLevelManager, SetCameras needs the spawned
	/// karts, SetupRequiredScores reads the level's checkpoint count, and DeleteUnwatedUI must
	/// follow GetUi so that the chosen layouts are already enabled.
	/// </summary>
	void Update()
	{
		if(!mIsLocationLoaded)
		{
			// Check to see if the new map has been loaded
			LevelManager loaded = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			if(loaded != null)
			{
				mLevelManager = loaded;
				mIsLocationLoaded = true;

				// Get UI objects
				GetUi();
				
				CreatePlayers();

				SetCameras();
				SetupRequiredScores();
				StartGame();
				DeleteUnwatedUI();
			}
		}
	}

	/// <summary>
	/// Destroys the path data on every scene load.
	/// </summary>
	public void	OnLevelWasLoaded(int inLevel)
	{
		PathManager.Destroy();
	}

	/// <summary>
	/// Time attack sets gold to the full checkpoint count and floors the rest; for 20 checkpoints
	/// that gives gold 20, silver floor(20 × 0.75) = 15 and bronze floor(20 × 0.5) = 10. Collection
	/// race uses fixed counts by difficulty, and any difficulty other than HARD or MEDIUM gets
	/// 30/20/10.
	/// </summary>
	void SetupRequiredScores()
	{
		if(pGameMode == GameModes.TIMEATTACK)
		{
			mMinScoreForGold   = mLevelManager.pNumCheckPosts;
			mMinScoreForSilver = Mathf.FloorToInt(mLevelManager.pNumCheckPosts * (PercentageForSilver / 100.0f));
			mMinScoreForBronze = Mathf.FloorToInt(mLevelManager.pNumCheckPosts * (PercentageForBronze / 100.0f));
		}
		else if(pGameMode == GameModes.COLLECTION_RACE)
		{
			if(pDifficulty == Difficulty.HARD)
			{
				mMinScoreForGold = 50;
				mMinScoreForSilver = 40;
				mMinScoreForBronze = 30;
			}
			else if(pDifficulty == Difficulty.MEDIUM)
			{
				mMinScoreForGold = 40;
				mMinScoreForSilver = 30;
				mMinScoreForBronze = 20;
			}
			else
			{
				mMinScoreForGold = 30;
				mMinScoreForSilver = 20;
				mMinScoreForBronze = 10;
			}
		}
	}

	/// <summary>
	/// Matches case-insensitively through ToLower, so "IceCreams" returns ICE_CREAMS; an unknown
	/// name logs an error and returns END.
	/// </summary>
	public static CollectibleItems GetCurrentCollectibleItem(string itemName)
	{
		itemName = itemName.ToLower();
		if(itemName == "candies")
			return CollectibleItems.CANDIES;
		if(itemName == "chocolates")
			return CollectibleItems.CHOCOLATES;
		if(itemName == "cookies")
			return CollectibleItems.COOKIES;
		if(itemName == "cupcakes")
			return CollectibleItems.CUP_CAKES;
		if(itemName == "icecandies")
			return CollectibleItems.ICE_CANDIES;
		if(itemName == "icecreams")
			return CollectibleItems.ICE_CREAMS;
		Debug.LogError("Could not find collectible by name : " + itemName);
		return CollectibleItems.END;
	}

	/// <summary>
	/// A count of exactly 1 gives the singular and any other count, including 0, the plural. It
	/// needs pInstance to be set, and it returns an empty string for END or an unlisted item.
	/// </summary>
	public static string GetCurrentCollectibleItemName(int count)
	{
        string itemName = "";

        if (pInstance.pCurrentCollectibleItem == CollectibleItems.CANDIES)
        {
            if (count == 1)
            {
                itemName = "Candy";
            }
            else
            {
                itemName = "Candies";
            }
        }
        else if (pInstance.pCurrentCollectibleItem == CollectibleItems.CHOCOLATES)
        {
            if (count == 1)
            {
                itemName = "Chocolate";
            }
            else
            {
                itemName = "Chocolates";
            }
        }
        else if (pInstance.pCurrentCollectibleItem == CollectibleItems.COOKIES)
        {
            if (count == 1)
            {
                itemName = "Cookie";
            }
            else
            {
                itemName = "Cookies";
            }
        }
        else if (pInstance.pCurrentCollectibleItem == CollectibleItems.CUP_CAKES)
        {
            if (count == 1)
            {
                itemName = "Cupcake";
            }
            else
            {
                itemName = "Cupcakes";
            }
        }
        else if (pInstance.pCurrentCollectibleItem == CollectibleItems.ICE_CANDIES)
        {
            if (count == 1)
            {
                itemName = "Ice Candy";
            }
            else
            {
                itemName = "Ice Candies";
            }
        }
        else if (pInstance.pCurrentCollectibleItem == CollectibleItems.ICE_CREAMS)
        {
            if (count == 1)
            {
                itemName = "Ice Cream";
            }
            else
            {
                itemName = "Ice Creams";
            }
        }

        return itemName;
	}

    /// <summary>
    /// Characters not listed here return an empty string.
    /// </summary>
    public static string GetCharacterName(Characters character)
    {
        if (character == Characters.CJ)
        {
            return "CJ";
        }
        else if (character == Characters.DARK_KNIGHT)
        {
            return "Dark Knight";
        }
        else if (character == Characters.DINO)
        {
            return "Dino";
        }
        else if (character == Characters.DOG_TOUGH)
        {
            return "Dog Tough";
        }
        else if (character == Characters.ELEANOR)
        {
            return "Eleanor";
        }
        else if (character == Characters.FRANKIE)
        {
            return "Frankie";
        }
        else if (character == Characters.HOPS)
        {
            return "Hops";
        }
        else if (character == Characters.JACK)
        {
            return "Jack";
        }
        else if (character == Characters.KISHA)
        {
            return "Kisha";
        }
        else if (character == Characters.MUMMY)
        {
            return "Mummy";
        }
        else if (character == Characters.NINJA)
        {
            return "Ninja";
        }
        else if (character == Characters.NINJA_PINK)
        {
            return "Pink Ninja";
        }
        else if (character == Characters.PIERRE)
        {
            return "Pierre";
        }
        else if (character == Characters.RAG_DOLL)
        {
            return "Rag Doll";
        }
        else if (character == Characters.SKELEY)
        {
            return "Skeley";
        }
        else if (character == Characters.TEDDY_BEAR)
        {
            return "Teddy Bear";
        }
        return "";
    }

	/// <summary>
	/// Camera.allCameras lists only enabled cameras, so this switches off every camera active at
	/// the time of the call.
	/// </summary>
	public static void DisableAllSceneCamera()
	{
		Camera[] cameras = Camera.allCameras;
		foreach(Camera camera in cameras)
		{
			camera.enabled = false;
		}
	}
	
	/// <summary>
	/// Any value other than gold, silver or bronze gives "No Medal".
	/// </summary>
	public static string GetMedalName(Medal mdl)
	{
		if(mdl == Medal.GOLD) { return "Gold"; }
		else if(mdl == Medal.SILVER) { return "Silver"; }
		else if(mdl == Medal.BRONZE) { return "Bronze"; }
		return "No Medal";
	}

	/// <summary>
	/// Destroys the objects of UiGameInstance components under "PfUIGameInstance1" that GetUi left
	/// disabled, meaning layouts not used for this player count and screen shape.
	/// </summary>
	void DeleteUnwatedUI()
	{
		GameObject contentObj = GameObject.Find("PfUIGameInstance1");
		if(contentObj != null)
		{
			Component[] gameInstances = contentObj.GetComponentsInChildren(typeof(UiGameInstance));
			foreach(Component comp in gameInstances)
			{
				UiGameInstance gameInstance = comp as UiGameInstance;
				if(gameInstance != null && gameInstance.enabled == false)
				{
					Debug.LogError("Deleted : " + gameInstance.name);
					Destroy(gameInstance.gameObject);
				}
			}
		}
	}
	#endregion
}
