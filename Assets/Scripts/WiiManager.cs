/*
 * Runs the console services for the game as one persistent instance: save files in NV storage,
 * controller and disc error screens, the Reset, Power and Home buttons, and remote rumble and
 * audio. Start loads or creates the save files through a WiiNVFileAccess component it adds. After
 * that, callers set static flags, and Update starts the matching save or load coroutine when that
 * is allowed. Each frame Update reads input, records button presses in mSystemFlags, polls disc
 * and controller status at set frame intervals, and advances a WiiState machine. Pending errors
 * are kept as bits, and OnGUI draws one of them at a time.
 */
using System;
using System.Collections;
using UnityEngine;

public sealed class WiiManager : MonoBehaviour
{
	/// <summary>
	/// Time the last autosave started. Update saves only once Time.time passes this plus
	/// _AutoSaveSeconds. Setting it to -_AutoSaveSeconds lets the next check pass at any Time.time
	/// above 0.
	/// </summary>
	private static float mLastcheckTime = 0.0f;

	public static float _AutoSaveSeconds = 120.0f;

	private const int NUM_FSBLOCKS = 6;

	private const int NUM_INODES = 5;

	/// <summary>
	/// Save slots are numbered 1 to NUM_SLOTS, and each slot is stored as S&lt;n&gt;data.bin.
	/// </summary>
	public const int NUM_SLOTS = 3;

	/// <summary>
	/// In the NAND error prompts, Classic A or remote A confirms and Classic B or remote B goes
	/// back.
	/// </summary>
	private const WiiButton CONFIRM_BUTTON = WiiButton.ClassicA;

	private const WiiButton CONFIRM_BUTTON_ALT = WiiButton.A;

	private const WiiButton BACK_BUTTON = WiiButton.ClassicB;

	private const WiiButton BACK_BUTTON_ALT = WiiButton.B;

	private static WiiManager mWiiManagerInstance = null;

	public GUISkin _WiiErrorSkin = null;

	public int _WindowID = 0;

	public int _BufferSize = 0;

	public int _BalanceBoardLowBattery = 1;

	public Rect _WindowRect = default(Rect);

	public Texture2D _Banner = null;

	public Texture2D[] _Icons = null;

	public Texture2D _InterfaceMask = null;

	public Texture2D _ContinueBtn = null;

	public Texture2D _BackBtn = null;

	public Texture2D _ContinueBtnClassic = null;

	public Texture2D _BackBtnClassic = null;

	public ButtonImage[] _ButtonImages = null;

	public WiiNVFileAccess _NVAccess = null;

	public float _WiiBtnImgWidth = 0.0f;

	public float _WiiBtnImgHeight = 0.0f;

	public float _WiiBtnXOffset = 0.0f;

	private float mWindowHeight = 0.0f;

	/// <summary>
	/// Counts Update calls. Disc status is polled when the count is a multiple of 7, and controller
	/// status when it is a multiple of 15.
	/// </summary>
	private static uint mFrameCount = 0u;

	/// <summary>
	/// Pending work read by Update: mToBeSaved queues a profile save, mIconToBeSaved queues an
	/// Icondata.bin save, and mToBeLoaded queues a slot load.
	/// </summary>
	private static bool mToBeSaved = false;

	private static bool mIconToBeSaved = false;

	private static bool mToBeLoaded = false;

	private static bool mIsLoaded = false;

	private static bool mStartComplete = false;

	/// <summary>
	/// True while a save coroutine runs. It blocks new saves and delays reset, shutdown and the
	/// Home menu.
	/// </summary>
	private static bool mIsSaving = false;

	private static bool mIsRacing = false;

	private int mControllerNum = 0;

	private bool mOnControllErrorPause = false;

	private WiiMessageType mWiiMessage = WiiMessageType.NONE;

	private WiiState mWiiState = WiiState.STARTUP;

	/// <summary>
	/// Holds one bit per pending WiiMessageType: bit n is set for message value n. OnGUI draws the
	/// error window while any bit is set.
	/// </summary>
	private long mWiiErrorMessageFlag = 0L;

	private static WiiSystemFlags mSystemFlags = WiiSystemFlags.NONE;

	/// <summary>
	/// Shared aligned write buffer. It is created once in Awake and reused by every save.
	/// </summary>
	private static AlignedBuffer mBuffer = null;

	private static bool mIsInGame = false;

	private float mHomeMenuTime = 0.0f;

	private static float mErrorMsgStartTime = 0.0f;

	/// <summary>
	/// One flag for each controller channel 0 to 3, so a second DoRumble on a busy channel is
	/// ignored.
	/// </summary>
	private static bool[] mIsRumbling = new bool[4];

	/// <summary>
	/// The chosen slot, or -1 when none is chosen. It is persisted under the given key and reset to
	/// -1 on each level load.
	/// </summary>
	private static PersistInt mSlotIndex = new PersistInt("Fu_mSlotIndex", -1);

	private static PersistBool mSkipStartup = new PersistBool("Fu_mSkipStartup", false);

	/// <summary>
	/// Controller whose error window OnGUI hides. The value -1 matches no controller number.
	/// </summary>
	public static int mDisableWiiMessageController = -1;

	/// <summary>
	/// Always false in the editor. Elsewhere it is true while any message is current, and it reads
	/// through pInstance, so Awake must have run.
	/// </summary>
	public static bool pIsError
	{
		get
		{
			if (Application.isEditor)
			{
				return false;
			}
			return !(pInstance.mWiiMessage == WiiMessageType.NONE);
		}
	}

	public float pHomeMenuTime
	{
		get
		{
			return mHomeMenuTime;
		}
	}

	public bool pOnControllerError
	{
		get
		{
			return mOnControllErrorPause;
		}
	}

	public static int pControllerNum
	{
		get
		{
			return mWiiManagerInstance.mControllerNum;
		}
	}

	public static bool pSkipStartup
	{
		get
		{
			return mSkipStartup.pValue;
		}
		set
		{
			mSkipStartup.pValue = value;
		}
	}

	public static int pSlotIndex
	{
		get
		{
			return (int)mSlotIndex;
		}
		set
		{
			mSlotIndex.pValue = value;
		}
	}

	public static bool pIsInGame
	{
		get
		{
			return mIsInGame;
		}
		set
		{
			mIsInGame = value;
		}
	}

	public static bool pIsLoaded
	{
		get
		{
			return mIsLoaded;
		}
	}

	public static bool pStartComplete
	{
		get
		{
			return mStartComplete;
		}
	}

	/// <summary>
	/// True only when no save is running and neither a profile save nor an icon save is queued.
	/// </summary>
	public static bool pLastSaveComplete
	{
		get
		{
			return !mIsSaving && !mToBeSaved && !mIconToBeSaved;
		}
	}

	public Texture2D pInterfaceMask
	{
		get
		{
			return _InterfaceMask;
		}
	}

	public static WiiManager pInstance
	{
		get
		{
			return mWiiManagerInstance;
		}
	}

	public static bool pIsRacing
	{
		get
		{
			return mIsRacing;
		}
		set
		{
			mIsRacing = value;
		}
	}

	/// <summary>
	/// Error prompts ignore input until 1.5 s after OnGUI first drew them. For example, a prompt
	/// drawn at 10.0 s accepts A from 11.5 s.
	/// </summary>
	public static bool pCanErrorMsgBeSkipped
	{
		get
		{
			if (Time.time - mErrorMsgStartTime >= 1.5f)
			{
				return true;
			}
			return false;
		}
	}

	public static WiiMessageType pWiiMessage
	{
		get
		{
			return pInstance.mWiiMessage;
		}
	}

	public static WiiState pWiiState
	{
		get
		{
			return pInstance.mWiiState;
		}
		set
		{
			// Every state change zeroes the start time, so OnGUI restarts the 1.5 s delay for the
			// next message.
			mErrorMsgStartTime = 0.0f;
			pInstance.mWiiState = value;
		}
	}

	public static WiiSystemFlags pWiiSystemFlags
	{
		get
		{
			return mSystemFlags;
		}
		set
		{
			mSystemFlags = value;
		}
	}

	public static bool pIsGamePaused
	{
		get
		{
			return (pWiiSystemFlags & WiiSystemFlags.PAUSED) != 0;
		}
	}

	public static bool pOnHomeMenu
	{
		get
		{
			return (pWiiSystemFlags & WiiSystemFlags.HOME_BUTTON) != 0;
		}
	}

	/// <summary>
	/// Registers this object as the static instance, where a later Awake replaces it, and keeps it
	/// across scene loads. The buffer is _BufferSize KB with 32-byte alignment; for example,
	/// _BufferSize 64 gives 65536 bytes.
	/// </summary>
	private void Awake()
	{
		mWiiManagerInstance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		if (mBuffer == null)
		{
			mBuffer = new AlignedBuffer(1024 * _BufferSize, AlignedBuffer.Memory.MEM2, 32);
		}
		DefineBundleBuffers();
	}

	private void DefineBundleBuffers()
	{
		// Allocates 6291456 bytes (6 × 1024 × 1024) and only logs the size; the array is not kept.
		byte[] array = new byte[6291456];
		if (array != null)
		{
			UnityEngine.Debug.Log("GC pre-alloc size: " + array.Length);
		}
		else
		{
			UnityEngine.Debug.LogError("ERROR: Failed to pre-allocate gc buffer!");
		}
		string[] bundleNames = new string[2] { "GameMenu", "Racing" };
		string[] bundleNames2 = new string[1] { "LoadTransition" };
		string[] bundleNames3 = new string[12]
		{
			"SnowyPeakTrack1",
			"SnowyPeakTrack2",
			"SnowyPeakTrack3",
			"DesertTrack1",
			"DesertTrack2",
			"DesertTrack3",
			"ScubaTrack1",
			"ScubaTrack2",
			"ScubaTrack3",
			"PrehistoricTrack1",
			"PrehistoricTrack2",
			"PrehistoricTrack3"
		};
		// Each call passes one group of bundle names: menu and racing, the load transition, and
		// the twelve tracks.
		Application.DefineBundleBuffer(bundleNames);
		Application.DefineBundleBuffer(bundleNames2);
		Application.DefineBundleBuffer(bundleNames3);
	}

	/// <summary>
	/// Startup runs as a coroutine so each storage step finishes before the next begins. Whether
	/// S1data.bin exists decides between loading existing data and creating the full file set. If
	/// the space check leaves NANDERROR, mStartComplete stays false, and Update then starts no
	/// profile saves or loads.
	/// </summary>
	private IEnumerator Start()
	{
		mLastcheckTime = Time.time;
		mFrameCount = 0u;
		pWiiState = WiiState.STARTUP;
		mWiiErrorMessageFlag = 0L;
		mWindowHeight = _WindowRect.height;
		UnityEngine.Debug.Log("WiiManager Start()");
		// The storage component is added here, so _NVAccess is null until Start runs.
		_NVAccess = (WiiNVFileAccess)base.gameObject.AddComponent("WiiNVFileAccess");
		UnityEngine.Debug.Log("WiiNVFileAccess Start()");
		_NVAccess._Banner = _Banner;
		// Copies each icon reference into a new array of the same length, so _Icons must be
		// assigned.
		_NVAccess._Icons = new Texture2D[_Icons.Length];
		for (int i = 0; i < _Icons.Length; i++)
		{
			_NVAccess._Icons[i] = _Icons[i];
		}
		yield return StartCoroutine(_NVAccess.WiiGetNVStatus());
		mStartComplete = false;
		if (ProfileDisplayData.pInstance == null)
		{
			ProfileDisplayData.pInstance = new ProfileDisplayData();
		}
		// A fresh profile is set before the file check, so later code has a profile even when no
		// file exists.
		PlayerData.pProfileData = new ProfileData();
		yield return StartCoroutine(_NVAccess.CheckFile(NVDirectory.home + "/S1data.bin"));
		if (_NVAccess.mFileCheck)
		{
			yield return StartCoroutine(LoadWiiProfileDisplayData());
			mStartComplete = true;
			UnityEngine.Debug.Log("-=-=-=-=-=-=-=-=-=-=-=-=-=-= WiiManager -- Start Finished with existing data!!!");
		}
		else
		{
			// Requests room for 6 blocks and NUM_INODES files. The pWiiState test that follows
			// relies on this check setting NANDERROR when it fails.
			yield return StartCoroutine(_NVAccess.NANDMemoryRequiredCheck(6, NUM_INODES));
			if (pWiiState != WiiState.NANDERROR)
			{
				yield return StartCoroutine(CreateSaveDataFile());
			}
			else
			{
				mStartComplete = false;
				UnityEngine.Debug.Log("-=-=-=-=-=-=-=-=-=-=-=-=-=-= WiiManager -- Start can not create new data!!!");
			}
		}
		UiPauseMenu.pInstance.ProcessReset();
	}

	/// <summary>
	/// Writes default icon data, then the same new profile to each of S1 to S3, then the banner.
	/// mIsSaving is held for the whole sequence, so Update starts no other save in between.
	/// </summary>
	private IEnumerator CreateSaveDataFile()
	{
		mIsSaving = true;
		ProfileDisplayData tempProfileDisplayData = new ProfileDisplayData();
		byte[] saveData = UtSerialization.GenerateBinary(tempProfileDisplayData);
		mBuffer.CopyFrom(saveData, 0, 0, saveData.Length);
		yield return StartCoroutine(_NVAccess.WiiSaveNVFile(NVDirectory.home + "/Icondata.bin", mBuffer));
		// The profile is serialized once, so all three slot files receive identical bytes.
		saveData = UtSerialization.GenerateBinary(PlayerData.pProfileData);
		mBuffer.CopyFrom(saveData, 0, 0, saveData.Length);
		for (int i = 1; i <= NUM_SLOTS; i++)
		{
			yield return StartCoroutine(_NVAccess.WiiSaveNVFile(NVDirectory.home + "/S" + i + "data.bin", mBuffer));
		}
		UnityEngine.Debug.Log("create Banner to WiiNVFileAccess");
		yield return StartCoroutine(_NVAccess.WiiNVCreateBannerFile());
		mIsSaving = false;
		mStartComplete = true;
		UnityEngine.Debug.Log("-=-=-=-=-=-=-=-=-=-=-=-=-=-= WiiManager -- Start Finished with new data!!!");
		yield return 0;
		yield return 0;
	}

	private IEnumerator SaveWiiProductData()
	{
		yield return 0;
	}

	/// <summary>
	/// Refuses to start with a logged error while another save runs. It creates a default
	/// ProfileDisplayData when none exists before writing Icondata.bin.
	/// </summary>
	private IEnumerator SaveWiiProfileDisplayData()
	{
		if (mIsSaving)
		{
			UnityEngine.Debug.LogError("Can not save multiple files simultaneously ");
		}
		else
		{
			mIsSaving = true;
			UnityEngine.Debug.Log("SaveWiiUserIconData");
			if (ProfileDisplayData.pInstance == null)
			{
				ProfileDisplayData.pInstance = new ProfileDisplayData();
			}
			byte[] saveData = UtSerialization.GenerateBinary(ProfileDisplayData.pInstance);
			mBuffer.CopyFrom(saveData, 0, 0, saveData.Length);
			UnityEngine.Debug.Log("WiiSaveNVFile");
			yield return StartCoroutine(_NVAccess.WiiSaveNVFileOnly(NVDirectory.home + "/Icondata.bin", mBuffer));
			mIsSaving = false;
		}
	}

	private IEnumerator SaveWiiProfileData()
	{
		if (mIsSaving)
		{
			UnityEngine.Debug.LogError("Can not save multiple files simultaneously ");
		}
		else
		{
			mIsSaving = true;
			// Clears the bit of the message now shown and moves to the next pending error, if any,
			// before writing.
			SetSystemMessage(WiiState.READY, WiiMessageType.NONE);
			UnityEngine.Debug.Log("SaveWiiUserData for slot " + PlayerData.pSlotIndex);
			byte[] saveData = UtSerialization.GenerateBinary(PlayerData.pProfileData);
			mBuffer.CopyFrom(saveData, 0, 0, saveData.Length);
			UnityEngine.Debug.LogWarning("======== WiiSaveNVFile for slot ");
			// The file path uses PlayerData.pSlotIndex, not this class's pSlotIndex.
			yield return StartCoroutine(_NVAccess.WiiSaveNVFileOnly(NVDirectory.home + "/S" + PlayerData.pSlotIndex + "data.bin", mBuffer));
			mIsSaving = false;
		}
		yield return 0;
	}

	private IEnumerator LoadWiiProductData()
	{
		yield return 0;
	}

	/// <summary>
	/// Loads Icondata.bin into ProfileDisplayData.pInstance. A null result or an exception raises
	/// CONT_27. A missing file is rewritten from the current instance and also raises CONT_27, so
	/// each failure leads to the delete-or-return prompt.
	/// </summary>
	private IEnumerator LoadWiiProfileDisplayData()
	{
		yield return StartCoroutine(_NVAccess.CheckFile(NVDirectory.home + "/Icondata.bin"));
		if (_NVAccess.mFileCheck)
		{
			yield return StartCoroutine(_NVAccess.WiiLoadNVFile(NVDirectory.home + "/Icondata.bin"));
			try
			{
				// Copies a full 1024 × _BufferSize bytes, the same size as mBuffer, whatever the
				// file's length.
				byte[] loadedData = new byte[1024 * _BufferSize];
				_NVAccess._Buffer.CopyTo(loadedData, 0, 1024 * _BufferSize);
				ProfileDisplayData.pInstance = UtSerialization.DeserializeBinary<ProfileDisplayData>(loadedData);
				if (ProfileDisplayData.pInstance == null)
				{
					UnityEngine.Debug.Log("User icon data loading error! Prompt for reset user data file.");
					SetSystemMessage(WiiState.NANDERROR, WiiMessageType.CONT_27);
				}
			}
			catch (Exception ex)
			{
				UtDebug.LogWarning(" ERROR :: Failed to load the file Reason : " + ex);
				SetSystemMessage(WiiState.NANDERROR, WiiMessageType.CONT_27);
			}
			yield break;
		}
		UnityEngine.Debug.Log("User icon data not found/corrupt error! Prompt for reset user data file.");
		byte[] saveData = UtSerialization.GenerateBinary(ProfileDisplayData.pInstance);
		mBuffer.CopyFrom(saveData, 0, 0, saveData.Length);
		yield return StartCoroutine(_NVAccess.WiiSaveNVFile(NVDirectory.home + "/Icondata.bin", mBuffer));
		SetSystemMessage(WiiState.NANDERROR, WiiMessageType.CONT_27);
	}

	/// <summary>
	/// Replaces PlayerData.pProfileData even when deserializing returns null. That case and any
	/// exception raise CONT_27; a good read sets pIsLoaded.
	/// </summary>
	private IEnumerator LoadWiiProfileData()
	{
		yield return StartCoroutine(_NVAccess.WiiLoadNVFile(NVDirectory.home + "/S" + mSlotIndex + "data.bin"));
		try
		{
			byte[] array = new byte[1024 * _BufferSize];
			_NVAccess._Buffer.CopyTo(array, 0, 1024 * _BufferSize);
			PlayerData.pProfileData = UtSerialization.DeserializeBinary<ProfileData>(array);
			if (PlayerData.pProfileData == null)
			{
				UnityEngine.Debug.Log("User profile data error! Prompt for reset user game data.");
				SetSystemMessage(WiiState.NANDERROR, WiiMessageType.CONT_27);
			}
			mIsLoaded = PlayerData.pProfileData != null;
		}
		catch (Exception ex)
		{
			// On an exception mIsLoaded keeps its previous value, which is false after
			// LoadUserDataBySlot queued this load.
			UtDebug.LogWarning(" ERROR :: Failed to load the file Reason : " + ex);
			SetSystemMessage(WiiState.NANDERROR, WiiMessageType.CONT_27);
		}
	}

	/// <summary>
	/// Queues a profile save and clears pIsLoaded. Normally the save waits until _AutoSaveSeconds
	/// after the last save started. In the editor, or while a loading screen is active, the timer
	/// is rewound so Update can save on its next frame.
	/// </summary>
	public static void ForcedSaveRecord()
	{
		if (Application.isEditor)
		{
			mLastcheckTime = 0f - _AutoSaveSeconds;
		}
		mToBeSaved = true;
		mIsLoaded = false;
		if (WiiLoadingScreen.pActive)
		{
			ForcedSaveRecord2();
		}
	}

	/// <summary>
	/// Only rewinds the timer; a save follows only if one is already queued.
	/// </summary>
	public static void ForcedSaveRecord2()
	{
		mLastcheckTime = 0f - _AutoSaveSeconds;
	}

	/// <summary>
	/// Queues a save and rewinds the timer. The save starts on the next Update that finds startup
	/// complete and no save running.
	/// </summary>
	public static void ForcedSaveRecord3()
	{
		mLastcheckTime = 0f - _AutoSaveSeconds;
		mToBeSaved = true;
	}

	/// <summary>
	/// Runs from the save data error prompt. Queues an immediate profile save and an icon file
	/// save. The slot's display name is cleared, and its profile replaced by a new one, only for
	/// CONT_27 with a slot chosen. Slots count from 1, hence pSlotIndex - 1.
	/// </summary>
	public void ResetGameData()
	{
		ForcedSaveRecord3();
		if (pWiiMessage == WiiMessageType.CONT_27 && pSlotIndex != -1)
		{
			ProfileDisplayData.pInstance.pDisplayNames[pSlotIndex - 1] = null;
			PlayerData.pProfileData = new ProfileData();
		}
		mIconToBeSaved = true;
		// Marks the data as loaded so callers waiting on pIsLoaded can continue after the reset.
		if (!mIsLoaded)
		{
			mIsLoaded = true;
		}
	}

	public static void SaveUserIconFile()
	{
		mIconToBeSaved = true;
	}

	public static void LoadUserDataBySlot(int slotIndex)
	{
		LoadUserDataBySlot(slotIndex, false);
	}

	/// <summary>
	/// Accepts slots 1 to NUM_SLOTS and ignores others. Choosing the current slot again without
	/// forceLoad marks it loaded without reading. For example, with slot 2 active, (2) sets
	/// pIsLoaded at once, while (2, true) queues a reread. Update performs the read once startup is
	/// complete.
	/// </summary>
	public static void LoadUserDataBySlot(int slotIndex, bool forceLoad)
	{
		if (slotIndex > 0 && slotIndex <= NUM_SLOTS)
		{
			if (!forceLoad && slotIndex == pSlotIndex)
			{
				mIsLoaded = true;
				return;
			}
			mToBeLoaded = true;
			mIsLoaded = false;
			pSlotIndex = slotIndex;
		}
	}

	/// <summary>
	/// Stops any clip already playing on that remote so the new clip replaces it.
	/// </summary>
	public static void PlayWiiMote(AudioClip remoteAudio, int controllerNum)
	{
		if (WiiInput.IsRemoteAudioPlaying(controllerNum))
		{
			WiiInput.StopRemoteAudio(controllerNum);
		}
		WiiInput.PlayRemoteAudio(controllerNum, remoteAudio, 10);
	}

	/// <summary>
	/// Ignores channels outside 0 to pNumPlayers - 1 and channels already rumbling. Otherwise it
	/// runs the motor for duration seconds, then turns it off.
	/// </summary>
	private IEnumerator DoRumble(int controllerNum, float duration)
	{
		if (controllerNum >= 0 && controllerNum < PlayerManager.pNumPlayers && !mIsRumbling[controllerNum])
		{
			mIsRumbling[controllerNum] = true;
			WiiInput.ControlMotor(controllerNum, true);
			yield return new WaitForSeconds(duration);
			WiiInput.ControlMotor(controllerNum, false);
			mIsRumbling[controllerNum] = false;
		}
	}

	public static void StopWiiMoteAudio()
	{
		for (int i = 0; i < 4; i++)
		{
			WiiInput.StopRemoteAudio(i);
		}
	}

	/// <summary>
	/// Stops DoRumble coroutines on the instance, then turns off the motor and rumble playback on
	/// all four channels.
	/// </summary>
	public static void StopRumble()
	{
		if (mWiiManagerInstance != null)
		{
			mWiiManagerInstance.StopCoroutine("DoRumble");
		}
		for (int i = 0; i < 4; i++)
		{
			WiiInput.ControlMotor(i, false);
			WiiInput.StopRumbleMotorPlayback(i);
		}
	}

	/// <summary>
	/// For any state other than READY, sets the message's bit and makes the message current. For
	/// READY, clears the current message's bit, sets the given message, and lets ProcessNextError
	/// pick another pending error. For example, if a controller message is still pending when the
	/// shown one clears, it becomes current with state WIIMOTEERROR.
	/// </summary>
	public void SetSystemMessage(WiiState inWiiState, WiiMessageType inWiiMessage)
	{
		if (inWiiState == WiiState.READY)
		{
			mWiiErrorMessageFlag &= ~(1L << (int)mWiiMessage);
			mWiiMessage = inWiiMessage;
			pWiiState = inWiiState;
			ProcessNextError();
			return;
		}
		mWiiErrorMessageFlag |= 1L << (int)inWiiMessage;
		pWiiState = inWiiState;
		mWiiMessage = inWiiMessage;
	}

	/// <summary>
	/// Checks ranges in a fixed priority: two controller ranges, then storage, then disc. If no bit
	/// is set, the message and state already set stay as they are.
	/// </summary>
	private void ProcessNextError()
	{
		if (FindAndSetErrorMsg(WiiMessageType.CONT_10, WiiMessageType.CONT_20))
		{
			pWiiState = WiiState.WIIMOTEERROR;
		}
		else if (FindAndSetErrorMsg(WiiMessageType.CONT_34, WiiMessageType.CONT_35))
		{
			pWiiState = WiiState.WIIMOTEERROR;
		}
		else if (FindAndSetErrorMsg(WiiMessageType.CONT_21, WiiMessageType.CONT_32))
		{
			pWiiState = WiiState.NANDERROR;
		}
		else if (FindAndSetErrorMsg(WiiMessageType.DISC_02, WiiMessageType.DISC_05))
		{
			pWiiState = WiiState.DVDERROR;
		}
	}

	/// <summary>
	/// Walks enum values from inStart to inEnd by number, so each range must be contiguous in the
	/// enum. The lowest set value wins, and values must stay below 64 to fit the long mask.
	/// </summary>
	private bool FindAndSetErrorMsg(WiiMessageType inStart, WiiMessageType inEnd)
	{
		bool result = false;
		for (int i = (int)inStart; i <= (int)inEnd; i++)
		{
			long num = 1L << i;
			if ((mWiiErrorMessageFlag & num) != 0L)
			{
				mWiiMessage = (WiiMessageType)i;
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Advances the state machine once per frame, after WiiFrameStateCheck has set the button
	/// flags. Reset and power lead through RESET or SHUTDOWN to WAIT, which does nothing further.
	/// </summary>
	private void CheckWiiState()
	{
		switch (pWiiState)
		{
		case WiiState.READY:
			// A Home press is dropped while a loading screen is up, so the Home menu check below
			// does not open then.
			if ((mSystemFlags & WiiSystemFlags.HOME_BUTTON) != 0 && WiiLoadingScreen.pActive)
			{
				mSystemFlags &= ~WiiSystemFlags.HOME_BUTTON;
			}
			if ((mSystemFlags & WiiSystemFlags.RESET_BUTTON) != 0)
			{
				pWiiState = WiiState.RESET;
			}
			else if ((mSystemFlags & WiiSystemFlags.POWER_BUTTON) != 0)
			{
				pWiiState = WiiState.SHUTDOWN;
			}
			break;
		case WiiState.RESET:
			// Waits for a running save to finish before restarting, and clears persistent values
			// first. Switching to WAIT keeps this from running twice.
			if (!mIsSaving)
			{
				StopRumble();
				WiiInputControl.StopWiiContollersFunctions();
				UtPersistentTypes.ClearAll();
				WiiOS.Restart(0u);
				pWiiState = WiiState.WAIT;
			}
			break;
		case WiiState.SHUTDOWN:
			if (!mIsSaving)
			{
				StopRumble();
				WiiInputControl.StopWiiContollersFunctions();
				WiiOS.ShutdownSystem();
				pWiiState = WiiState.WAIT;
			}
			break;
		// Reads controller status once, then goes to READY.
		case WiiState.STARTUP:
			WiiInputControl.GetWiiContollersStatus();
			pWiiState = WiiState.READY;
			break;
		case WiiState.FATALERROR:
			break;
		// Stays in DVDERROR here, and each frame silences the remotes and stops controller
		// functions.
		case WiiState.DVDERROR:
			StopWiiMoteAudio();
			StopRumble();
			WiiInputControl.StopWiiContollersFunctions();
			break;
		case WiiState.NANDERROR:
			// Reset and Power take precedence over the prompt. Choices are accepted only after the
			// 1.5 s delay, and only from controller 0.
			if ((mSystemFlags & WiiSystemFlags.RESET_BUTTON) != 0)
			{
				pWiiState = WiiState.RESET;
			}
			else if ((mSystemFlags & WiiSystemFlags.POWER_BUTTON) != 0)
			{
				pWiiState = WiiState.SHUTDOWN;
			}
			else if (pCanErrorMsgBeSkipped)
			{
				if (mWiiMessage == WiiMessageType.CONT_22 || mWiiMessage == WiiMessageType.CONT_23)
				{
					if (WiiInputControl.WiiCheckForButtonDown(0, CONFIRM_BUTTON, CONFIRM_BUTTON_ALT, KeyCode.A))
					{
						WiiOS.ReturnToDataManager();
					}
				}
				else if (mWiiMessage == WiiMessageType.CONT_27 && pCanErrorMsgBeSkipped)
				{
					if (WiiInputControl.WiiCheckForButtonDown(0, CONFIRM_BUTTON, CONFIRM_BUTTON_ALT, KeyCode.A))
					{
						ResetGameData();
					}
					else if (WiiInputControl.WiiCheckForButtonDown(0, BACK_BUTTON, BACK_BUTTON_ALT, KeyCode.A))
					{
						WiiOS.ReturnToMenu();
					}
				}
			}
			break;
		case WiiState.WAIT:
			break;
		// Decides whether the controller error has cleared. CONT_19 needs every controller to be
		// free of errors, while CONT_11 and CONT_35 use the last controller checked, because they
		// assign flag. For other messages, or with no controllers, flag stays true and the error
		// clears at once; CheckControllerError raises it again on its next pass if the cause
		// remains.
		case WiiState.WIIMOTEERROR:
		{
			bool flag = true;
			for (int i = 0; (long)i < (long)WiiInputControl.pNbControllers; i++)
			{
				WiiRemote wiiRemoteValues = WiiInputControl.GetWiiRemoteValues(i);
				if (mWiiMessage == WiiMessageType.CONT_19)
				{
					flag &= wiiRemoteValues.error == WiiErrorStatus.NONE;
				}
				else if (mWiiMessage == WiiMessageType.CONT_11)
				{
					flag = !WiiInputControl.GetInputError(i);
				}
				else if (mWiiMessage == WiiMessageType.CONT_35)
				{
					flag = !WiiInputControl.IsBalanceBoadBatteryLow();
				}
			}
			if (flag)
			{
				SetSystemMessage(WiiState.READY, WiiMessageType.NONE);
			}
			if ((mSystemFlags & WiiSystemFlags.RESET_BUTTON) != 0)
			{
				pWiiState = WiiState.RESET;
			}
			else if ((mSystemFlags & WiiSystemFlags.POWER_BUTTON) != 0)
			{
				pWiiState = WiiState.SHUTDOWN;
			}
			break;
		}
		}
		// Opens the Home menu only when no save is running, and the flag stays set until then.
		// Rumble and audio stop, and the open time is recorded for pHomeMenuTime.
		if (pOnHomeMenu && !mIsSaving)
		{
			StopRumble();
			StopWiiMoteAudio();
			mSystemFlags &= ~WiiSystemFlags.HOME_BUTTON;
			mHomeMenuTime = Time.time;
			WiiHomeMenu.Show();
		}
	}

	/// <summary>
	/// Queued saves and loads start first; then input is read, button and error state is gathered,
	/// and CheckWiiState acts on it.
	/// </summary>
	private void Update()
	{
		if (!pIsGamePaused && pIsRacing && WiiCursorManager.pShowCursor)
		{
			WiiCursorManager.pShowCursor = false;
		}
		// An autosave needs a queued save, the interval passed, startup complete and no save
		// running. For example, with the last save at 100 s and a 120 s interval, a save queued at
		// 150 s starts after 220 s.
		if (mToBeSaved && Time.time > mLastcheckTime + _AutoSaveSeconds && mStartComplete && !mIsSaving)
		{
			UnityEngine.Debug.Log("Time.time: " + Time.time + ", mLastcheckTime: " + mLastcheckTime + ", _AutoSaveSeconds: " + _AutoSaveSeconds);
			mLastcheckTime = Time.time;
			mToBeSaved = false;
			StartCoroutine(SaveWiiProfileData());
		}
		// SaveWiiProfileData sets mIsSaving before its first yield. So when both saves are queued
		// in the same frame, the icon save waits for a later frame.
		if (mIconToBeSaved && !mIsSaving)
		{
			mIconToBeSaved = false;
			StartCoroutine(SaveWiiProfileDisplayData());
		}
		// Loads wait for startup so that the storage component is ready.
		if (mToBeLoaded && mStartComplete)
		{
			mToBeLoaded = false;
			StartCoroutine(LoadWiiProfileData());
		}
		WiiInputControl.GetWiiRemoteInput();
		WiiFrameStateCheck();
		CheckWiiState();
		mFrameCount++;
	}

	/// <summary>
	/// Records only the first of Home, Reset and Power found this frame. The rest, and the error
	/// checks, are read on a later frame.
	/// </summary>
	private bool WiiFrameStateCheck()
	{
		if (WiiInputControl.WiiRemoteCheckForHomeButton())
		{
			StopWiiMoteAudio();
			StopRumble();
			mSystemFlags |= WiiSystemFlags.HOME_BUTTON;
			return true;
		}
		if (WiiOS.resetButtonState)
		{
			mSystemFlags |= WiiSystemFlags.RESET_BUTTON;
			return true;
		}
		if (WiiOS.powerButtonState)
		{
			mSystemFlags |= WiiSystemFlags.POWER_BUTTON;
			return true;
		}
		if (WiiCheckErrorState() != 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Every 7th frame, any problem drive state stops rumble. The controller checks then run on
	/// every call.
	/// </summary>
	private uint WiiCheckErrorState()
	{
		bool flag = false;
		if (mFrameCount % 7 == 0)
		{
			if (WiiDrive.state == WiiDrive.State.Missing)
			{
				flag = true;
			}
			else if (WiiDrive.state == WiiDrive.State.FatalError)
			{
				flag = true;
				UnityEngine.Debug.LogError("WiiMessage.DISC_04, WiiDrive.State.FatalError");
			}
			else if (WiiDrive.state == WiiDrive.State.WrongDisk)
			{
				flag = true;
				UnityEngine.Debug.LogError("WiiMessage.DISC_02, WiiDrive.State.WrongDisk");
			}
			else if (WiiDrive.state == WiiDrive.State.NoDisk)
			{
				flag = true;
				UnityEngine.Debug.LogError("WiiMessage.DISC_01, WiiDrive.State.NoDisk");
			}
			else if (WiiDrive.state == WiiDrive.State.Retry)
			{
				flag = true;
				UnityEngine.Debug.LogError("WiiMessage.DISC_03, WiiDrive.State.Retry");
			}
		}
		if (flag)
		{
			StopRumble();
		}
		CheckControllerError();
		return 0u;
	}

	/// <summary>
	/// Skipped during loading screens. Every 15th frame the first controller with a status bit
	/// wins: its number is stored and the bit is mapped to a message, so the CONT_01 status bit
	/// shows CONT_10. The balance board battery check then starts unless the exclusive level is
	/// active or CONT_11 or CONT_19 is showing.
	/// </summary>
	private void CheckControllerError()
	{
		if (WiiLoadingScreen.pActive)
		{
			return;
		}
		if (mFrameCount % 15 == 0)
		{
			bool flag = false;
			for (int i = 0; (long)i < (long)WiiInputControl.pNbControllers; i++)
			{
				WiiMessage wiiContollerStatus = WiiInputControl.GetWiiContollerStatus((uint)i);
				if ((wiiContollerStatus & WiiMessage.CONT_10) != 0)
				{
					flag = true;
					mControllerNum = i;
					SetSystemMessage(WiiState.WIIMOTEERROR, WiiMessageType.CONT_19);
				}
				else if ((wiiContollerStatus & WiiMessage.CONT_01) != 0)
				{
					flag = true;
					mControllerNum = i;
					SetSystemMessage(WiiState.WIIMOTEERROR, WiiMessageType.CONT_10);
				}
				else if ((wiiContollerStatus & WiiMessage.CONT_02) != 0)
				{
					flag = true;
					mControllerNum = i;
					SetSystemMessage(WiiState.WIIMOTEERROR, WiiMessageType.CONT_11);
				}
				else if ((wiiContollerStatus & WiiMessage.WBCM_01) != 0)
				{
					flag = true;
					mControllerNum = i;
					SetSystemMessage(WiiState.WIIMOTEERROR, WiiMessageType.CONT_34);
				}
				if (flag)
				{
					break;
				}
			}
			if (!WiiInputControl.IsExclusiveLevel() && mWiiMessage != WiiMessageType.CONT_11 && mWiiMessage != WiiMessageType.CONT_19)
			{
				StartCoroutine(LowBatteryCheck());
			}
			PauseGameOnControllerError(flag);
		}
	}

	/// <summary>
	/// Probes channel 3 for a balance board, and checks it only when player 0's input style
	/// includes one and a race is on. It polls each frame until pad info is ready, and a WBCM_02
	/// bit shows CONT_35 for controller 0. The pause state is then updated with the result.
	/// </summary>
	private IEnumerator LowBatteryCheck()
	{
		bool flag = false;
		WiiDevType devType = WiiDevType.Nunchuk;
		WiiInput.Probe(3u, ref devType);
		bool balanceBoard = (WiiInputControl.mInputStylesInfo[0].mInputStyle & InputStyle.NUNCHUK_WITH_BALANCE_BOARD) != 0 || (WiiInputControl.mInputStylesInfo[0].mInputStyle & InputStyle.REMOTE_WITH_BALANCE_BOARD) != 0;
		if (balanceBoard && devType == WiiDevType.BalanceBoard && pIsRacing)
		{
			WiiErrorStatus requestStatus = WiiInput.RequestPadInfo(3u);
			if (requestStatus != WiiErrorStatus.NOT_INITIALIZED)
			{
				while (!WiiInput.IsPadInfoReady(3u))
				{
					yield return 0;
				}
				WiiMessage status = WiiInputControl.CheckPadInfo(3u, true);
				if ((status & WiiMessage.WBCM_02) != 0)
				{
					flag = true;
					mControllerNum = 0;
					SetSystemMessage(WiiState.WIIMOTEERROR, WiiMessageType.CONT_35);
				}
			}
		}
		PauseGameOnControllerError(flag);
		yield return 1;
	}

	/// <summary>
	/// Makes no change in the editor, with no game manager, when not in game, when already paused
	/// while a message shows, or when asked to unpause without an error pause. Otherwise it pauses
	/// for mControllerNum, or unpauses and hides the cursor unless the player paused.
	/// </summary>
	private void PauseGameOnControllerError(bool inPause)
	{
		if (Application.isEditor || (UiPauseMenu.pGameManagerInstance == null || (mOnControllErrorPause && mWiiMessage != WiiMessageType.NONE)) || (UiPauseMenu.pGameManagerInstance != null && !pIsInGame) || (!inPause && !mOnControllErrorPause))
		{
			return;
		}
		mOnControllErrorPause = inPause;
		if (inPause)
		{
			UiPauseMenu.pInstance.PauseGame(mControllerNum, true, null);
		}
		else
		{
			UiPauseMenu.pInstance.UnPauseGame();
			if (!UiPauseMenu.pIsGamePausedByPlayer)
			{
				WiiCursorManager.pShowCursor = false;
			}
		}
	}

	/// <summary>
	/// Hides the error window during loading screens, outside the game when a game manager exists,
	/// for the controller in mDisableWiiMessageController, and for controllers other than 0 during
	/// a yes/no dialog.
	/// </summary>
	private void OnGUI()
	{
		if (Application.isEditor && Debug.isDebugBuild && mWiiState == WiiState.WIIMOTEERROR)
		{
			return;
		}
		if ((UiPauseMenu.pGameManagerInstance != null && !pIsInGame) || (WiiInputControl.pRemote[0].error != WiiErrorStatus.NOT_INITIALIZED && mControllerNum == mDisableWiiMessageController) || (mControllerNum != 0 && UiGenericDB.mIsYesNoDialog) || WiiLoadingScreen.pActive)
		{
			return;
		}
		if (mWiiErrorMessageFlag != 0)
		{
			// Starts the 1.5 s skip delay on the first frame the window is drawn.
			if (mErrorMsgStartTime == 0f)
			{
				mErrorMsgStartTime = Time.time;
			}
			GUI.depth = 0;
			GUI.skin = _WiiErrorSkin;
			GUI.backgroundColor = new Color(1f, 1f, 1f, 0.85f);
			_WindowRect = GUI.Window(_WindowID, _WindowRect, OnGUIinfo, "");
			// Restores the height captured in Start and re-centres x each frame. For example, a
			// 1280-wide screen and a 600-wide window give x 340.
			_WindowRect.height = mWindowHeight;
			_WindowRect.x = (float)(Screen.width / 2) - _WindowRect.width / 2f;
			GUI.backgroundColor = Color.white;
		}
	}

	/// <summary>
	/// Finds the image for a button code. A and B switch to the Classic textures when the current
	/// controller is a Classic Controller. If no entry matches, it logs an error and returns null.
	/// </summary>
	private Texture2D GetButtonTexture(string inCode)
	{
		Texture2D texture2D = null;
		for (int i = 0; i < _ButtonImages.Length; i++)
		{
			if (_ButtonImages[i]._ButtonName == inCode)
			{
				if ((inCode == "A" || inCode == "B") && WiiInputControl.pRemote[mControllerNum].deviceType == WiiDevType.Classic)
				{
					texture2D = ((!(inCode == "A")) ? _BackBtnClassic : _ContinueBtnClassic);
					break;
				}
				texture2D = _ButtonImages[i]._ButtonTexture;
				break;
			}
		}
		if (texture2D == null)
		{
			UnityEngine.Debug.LogError("xXxXxXxXxXxXxXxXxXxXxXxXxXxXxXxXxXxX for code " + inCode + " texture Not Found xXxXxXxXxXxXxXxXxXxXxXxXxXxXxXxXxXxX");
		}
		return texture2D;
	}

	/// <summary>
	/// A scene load clears the chosen slot, the hidden-controller setting, the error pause and the
	/// input styles.
	/// </summary>
	public void OnLevelWasLoaded(int inIdx)
	{
		mDisableWiiMessageController = -1;
		pSlotIndex = -1;
		mOnControllErrorPause = false;
		WiiInputControl.ClearInputStyle();
	}

	/// <summary>
	/// Builds the message text inside the window. Controller messages get a Player line, and some
	/// also get a continue or back hint. Placeholders and button tokens are then filled in, and num
	/// is the line count used to place the text upward from the window's bottom.
	/// </summary>
	private void OnGUIinfo(int inWindowID)
	{
		float x = 20f;
		float y = _WindowRect.height;
		int num = 7;
		string text = "";
		if ((pWiiMessage >= WiiMessageType.CONT_10 && pWiiMessage <= WiiMessageType.CONT_20) || pWiiMessage == WiiMessageType.CONT_35)
		{
			text = "Player " + (mControllerNum + 1) + "\n";
			if (pWiiMessage == WiiMessageType.CONT_11 || pWiiMessage == WiiMessageType.CONT_35 || (mControllerNum >= 1 && pWiiMessage == WiiMessageType.CONT_19))
			{
				if (UiPauseMenu.pGameManagerInstance != null)
				{
					Rect position = new Rect(x, _WindowRect.y + 35f, 324f, 124f);
					GUI.Label(position, "Press        to continue.");
					Texture2D image = ((WiiInputControl.pRemote[0].deviceType != WiiDevType.Classic) ? _ContinueBtn : _ContinueBtnClassic);
					Rect position2 = new Rect(x + 58f, _WindowRect.y + 30f, (float)_ContinueBtn.width * 0.5f, (float)_ContinueBtn.height * 0.5f);
					GUI.Label(position2, image);
				}
				else
				{
					Rect position3 = new Rect(x, _WindowRect.y + 35f, 324f, 124f);
					GUI.Label(position3, "Press        to go back.");
					Texture2D image2 = ((WiiInputControl.pRemote[0].deviceType != WiiDevType.Classic) ? _BackBtn : _BackBtnClassic);
					Rect position4 = new Rect(x + 58f, _WindowRect.y + 30f, (float)_BackBtn.width * 0.5f, (float)_BackBtn.height * 0.5f);
					GUI.Label(position4, image2);
				}
			}
		}
		text = text + WiiMessages.GetMessageWithLanguage(mWiiMessage, WiiConsoleSettings.Language.ENGLISH) + "\n";
		// A % marks a placeholder such as %1%, which is replaced according to the message.
		int num2 = text.IndexOf("%");
		if (num2 != -1)
		{
			if (pWiiMessage == WiiMessageType.CONT_10)
			{
				if (WiiInputControl.GetInputStyle(mControllerNum) == InputStyle.REMOTE || WiiInputControl.GetInputStyle(mControllerNum) == InputStyle.NUNCHUK_WITH_BALANCE_BOARD)
				{
					text = text.Replace("%1%", "Nunchuk");
				}
			}
			else if (pWiiMessage == WiiMessageType.CONT_11)
			{
				text = text.Replace("%1%", "Wii Balance Board");
			}
			else if (pWiiMessage == WiiMessageType.CONT_22)
			{
				num = 8;
				text = text.Replace("\n", " ");
				text = text.Replace("(s)", "");
				text = text.Replace("%1%", "1");
				string inMsg = "\nPress {A} to go to the Wii Menu Data Management screen\n";
				InsertButton(ref inMsg, 30);
				text = text + "\n" + inMsg;
			}
		}
		else if (pWiiMessage == WiiMessageType.CONT_27)
		{
			// Draws two rows of buttons: offsets -32 and 11 put them at y 51 and y 94 (83 plus the
			// offset).
			num = 9;
			string inMsg2 = "Press {A} to Delete File or\n";
			int inOffset = -32;
			InsertButton(ref inMsg2, inOffset);
			text = text + "\n" + inMsg2;
			inMsg2 = "Press {B} to return to Wii Menu\n";
			inOffset += 43;
			InsertButton(ref inMsg2, inOffset);
			text = text + "\n" + inMsg2;
		}
		else if (pWiiMessage == WiiMessageType.CONT_23)
		{
			num = 8;
			string inMsg3 = "\nPress {A} to go to the Wii Menu Data Management screen";
			InsertButton(ref inMsg3, 33);
			text += inMsg3;
		}
		else if (pWiiMessage == WiiMessageType.CONT_20)
		{
			// Wraps the last 1 and the last 2 as {1} and {2} so that InsertButton draws images for
			// those codes. For example, "press 1 and 2" becomes "press {1} and {2}".
			int num3 = text.LastIndexOf("1");
			text = text.Insert(num3, "{");
			text = text.Insert(num3 + 2, "}");
			num3 = text.LastIndexOf("2");
			text = text.Insert(num3, "{");
			text = text.Insert(num3 + 2, "}");
			InsertButton(ref text, -10);
		}
		GUIContent content = new GUIContent(text);
		GUIStyle gUIStyle = new GUIStyle();
		gUIStyle.wordWrap = true;
		// Moves the text up num lines from the window height. For example, height 300, line height
		// 20 and num 9 give y 120.
		y -= gUIStyle.lineHeight * (float)num;
		Rect rect = GUILayoutUtility.GetRect(content, gUIStyle);
		rect.x = x;
		rect.y = y;
		GUI.Label(rect, text);
	}

	/// <summary>
	/// Draws a button image for each {X} token, starting from the last one. x is the label width of
	/// the text before the token plus _WiiBtnXOffset, and y is 83 + inOffset for every token. Each
	/// token becomes five spaces, so the loop ends when none remain.
	/// </summary>
	private void InsertButton(ref string inMsg, int inOffset)
	{
		float num = 83 + inOffset;
		while (true)
		{
			int num2 = inMsg.LastIndexOf("{");
			if (num2 < 0)
			{
				break;
			}
			string text = inMsg.Substring(0, num2);
			Vector2 vector = GUI.skin.GetStyle("Label").CalcSize(new GUIContent(text));
			text = inMsg.Substring(num2 + 1, 1);
			string text2 = inMsg.Substring(num2, 3);
			Rect position = new Rect(vector.x + _WiiBtnXOffset, num, _WiiBtnImgWidth, _WiiBtnImgHeight);
			GUI.Label(position, GetButtonTexture(text));
			inMsg = inMsg.Replace(text2, "     ");
		}
	}

	/// <summary>
	/// Keyboard keys raise single messages with their states, and C clears the current message
	/// through the READY path.
	/// </summary>
	private void ErrorRoutineCheck()
	{
		if (Input.GetKeyDown(KeyCode.D))
		{
			SetSystemMessage(WiiState.DVDERROR, WiiMessageType.DISC_03);
		}
		if (Input.GetKeyDown(KeyCode.Keypad2))
		{
			SetSystemMessage(WiiState.NANDERROR, WiiMessageType.CONT_22);
		}
		else if (Input.GetKeyDown(KeyCode.Keypad3))
		{
			SetSystemMessage(WiiState.NANDERROR, WiiMessageType.CONT_23);
		}
		else if (Input.GetKeyDown(KeyCode.Keypad7))
		{
			SetSystemMessage(WiiState.NANDERROR, WiiMessageType.CONT_27);
		}
		else if (Input.GetKeyDown(KeyCode.E))
		{
			SetSystemMessage(WiiState.WIIMOTEERROR, WiiMessageType.CONT_10);
		}
		else if (Input.GetKeyDown(KeyCode.I))
		{
			SetSystemMessage(WiiState.WIIMOTEERROR, WiiMessageType.CONT_19);
		}
		else if (Input.GetKeyDown(KeyCode.L))
		{
			SetSystemMessage(WiiState.WIIMOTEERROR, WiiMessageType.CONT_18);
		}
		else if (Input.GetKeyDown(KeyCode.J))
		{
			SetSystemMessage(WiiState.NANDERROR, WiiMessageType.CONT_35);
		}
		else if (Input.GetKeyDown(KeyCode.R))
		{
			SetSystemMessage(WiiState.NANDERROR, WiiMessageType.CONT_20);
		}
		if (Input.GetKeyDown(KeyCode.C))
		{
			SetSystemMessage(WiiState.READY, WiiMessageType.NONE);
		}
	}

	/// <summary>
	/// Logs every WiiMessageType with its numeric value and message text.
	/// </summary>
	private void DumpWiiMessage()
	{
		foreach (WiiMessageType value in Enum.GetValues(typeof(WiiMessageType)))
		{
			UtDebug.LogError(" Message : " + value + " Val: " + (int)value + " Error Msg : " + WiiMessages.GetMessage(value));
		}
		UtDebug.LogError(" WiiMessage value : " + (int)WiiMessage.CONT_01);
	}
}
