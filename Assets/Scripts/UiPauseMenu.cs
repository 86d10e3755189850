using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pause menu that survives scene loads and keeps its state in statics so game managers and other
/// menus can query it. Pausing sets timeScale to 0 and pauses audio. A player pause and a
/// controller-error pause share that path but differ in whether the menu is shown.
/// </summary>
public class UiPauseMenu : UiTabButton
{
	static UiPauseMenu mInstance = null;
	public static bool mIsGamePaused = false;
	
	// "Normal" controller errors appear while returning to the title screen from in-game.
	// Conversely, "new" controller errors appear while the game is paused.
	// The means by which the game pauses and the menu handles events are different for each scenario.
	static bool mIsControllerError = false;
	public static bool pIsControllerError { get { return mIsControllerError; } }
	
	public static UiPauseMenu pInstance { get { return mInstance; } }
	/// <summary>
	/// True during a controller-error pause too; use pIsGamePausedByPlayer to tell a player pause
	/// apart.
	/// </summary>
	public static bool pIsGamePaused { get { return mIsGamePaused || mIsControllerError; } }
	public static bool pIsGamePausedByPlayer { get { return mIsGamePaused; } }
	
	private UiInterface mHelpUi = null;
	bool mIsSoundPaused = false;
	float mSkipFrames = 0;
	int mPausedByController = -1;
	float mDelayTime = 0f;
	
	// Asset Mode: this flags us to 'Soft Reset' to Main Menu
	public static bool pQuitToMainMenu
    {
		get
		{
			return mQuitToMainMenu.pValue;
		}
		set
		{
			mQuitToMainMenu.pValue = value;
		}
	}
	
	static PersistBool mQuitToMainMenu = new PersistBool("Fu_IsQuitToMainMenu", false); // So we can persist this to 'resetNV'
	
	public static Component pGameManagerInstance		// GameManager and BikeGameManager both store their instance here for use by the pause menu
    {
		get
		{
			return mGameManagerInstance;
		}
		set
		{
			mGameManagerInstance = value;
		}
	}
	static Component mGameManagerInstance = null;
	
	public override void Awake()
	{
		// Survives the level load in Quit, so mInstance stays valid; it starts hidden and disabled
		// until PauseGame shows it.
		DontDestroyOnLoad(gameObject);
		SetVisibility(false);
		SetDisabled(true);
		
		mInstance = this;
		base.Awake();
	}
	
	public override void Start()
	{
		base.Start();
	
		// Clear PAUSED so the system flags do not report a pause that this menu has not made.
		WiiManager.pWiiSystemFlags = WiiManager.pWiiSystemFlags & ~WiiSystemFlags.PAUSED;
		
		DelayInput.RecordClickTime();
		
		foreach (UiItem item in mItems)
		{
			Debug.Log("Item Name" + item.GetName() + "Tab is " + item.GetTab());
		}
		
		SetKeyConfig(false);
		
		GameObject goHelpUi = GameObject.Find("PfUiHelp");
		if (goHelpUi != null )
		{
			mHelpUi = goHelpUi.GetComponent(typeof(UiInterface)) as UiInterface;
		}
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
	
		// disables pause for kart racer, only player one can pause!
		mMultiMouse = false;
		// Controller 0 drives the menu by default; a pause by another player switches
		// pActiveController to that player.
		pActiveController = 0;
		
		SetKeyConfig(false);
		
		mKartTabs = 0;
		mRowSize = 4;
		mColumnSize = 1;
		mSkipItems = 1;
		mScrollAllFourDirections = false;
	}
	
	public override void Update()
	{
		base.Update();
		
		if (WiiManager.pIsRacing)
		{
			PauseUnpauseOnButtonPress();
		}
	
		// NOTE: this also handles the non-"soft reset" button when you're not at the engine screen
		if(WiiManager.pIsInGame)
		{
			QuitToMainMenu();
		}
		else
		{
			PauseSoundInMenu();
		}
		
		// If we're active, keep the cursor shown
		if (enabled && _Visible && !WiiCursorManager.pShowCursor)
		{
			WiiCursorManager.pShowCursor = true;
		}
	}
	
	void PauseSoundInMenu()
	{
		// Pause the sound and music when a Wii message is up
		if ( Application.isEditor ) return;
		
		if ( mGameManagerInstance == null )
		{
			bool isWiiMessage = WiiManager.pWiiMessage != WiiMessageType.NONE;
			
			// Delay check by one second to see if this Wii Message is really a Wii Message
			if ( !mIsSoundPaused && isWiiMessage && mDelayTime == 0 )
			{
				mDelayTime = Time.time + 1f;
			}
			else if ( !mIsSoundPaused && isWiiMessage && Time.time > mDelayTime )
			{
				mIsSoundPaused = true;
				mDelayTime = 0;
				
				// Volume is also zeroed; the resume branch sets it back to 1.
				AudioListener.pause = true;
				AudioListener.volume = 0;
				SnChannel.PauseAll();
			}
			else if ( mIsSoundPaused && !isWiiMessage )
			{
				mIsSoundPaused = false;
				AudioListener.pause = false;
				AudioListener.volume = 1;
				
				// Leave sound channels paused while a generic dialog still holds a controller
				// number.
				if ( UiGenericDB.pControllerNum == -1 )
				{
					SnChannel.ResumeAll();
				}
			}
		}
	}
	
	void QuitToMainMenu()
	{
		// This function should only be called when we're not at the character select screen
		if ( mIsControllerError && !UiGenericDB.mIsYesNoDialog && WiiManager.pWiiMessage != WiiMessageType.NONE && DelayInput.HasTimeElapsed() )
		{
			// Only controller 0 answers a button message raised by another controller, and only
			// once the input delay has elapsed; recording the click time stops the same press from
			// acting twice.
			if ( WiiManager.pWiiMessage == WiiMessageType.WII_BUTTON_PRESSED && WiiManager.pControllerNum != 0 && WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicA, WiiButton.NONE, KeyCode.A) )
			{
				DelayInput.RecordClickTime();
				
				WiiCursorManager.pShowCursor = true;
				WiiCursorManager.SetPlayerInControl(0);
				ShowDialogBox(true);
			}
		}
	}
	
	private void PauseUnpauseOnButtonPress()
	{
        // Don't allow pausing during an error state
        if (mIsControllerError)
        {
            return;
        }
        
		// If the help menu is up, we don't pause the game by accident
		if (mHelpUi != null && mHelpUi.enabled == true)
		{
			return;
		}

		// Time.frameCount keeps counting while timeScale is 0, so this 10-frame lockout also works
		// while paused.
		if (Time.frameCount < mSkipFrames)   // make sure no annoying button presses, or last minute button pressings
		{
			return;
		}
		
		bool pauseGame = false;
		int playerNum = PlayerManager.pNumPlayers;
		int controllerWhoPausedGame = 0;
		
		// The first player in index order whose PLUS is released toggles, so there is at most one
		// toggle per frame.
		for (int i = 0; i < playerNum; i++)
		{
			if (WiiInputControl.WiiCheckForButtonUp(i, WiiButton.PlusClassic, WiiButton.Plus, KeyCode.P)) // the toggle button
			{
				mSkipFrames = Time.frameCount + 10; // make sure no annoying button presses, or last minute button pressings
				pauseGame = true;
				controllerWhoPausedGame = i;

				break;
			}
		}
			
		
		if (pauseGame)
		{
			

			if (!mIsGamePaused)
			{
				if (mGameManagerInstance != null)
				{
					mGameManagerInstance.SendMessage("StopEngineSounds");
				}
				pActiveController = controllerWhoPausedGame;
				WiiCursorManager.pShowCursor = true;		// change the cursor
				WiiCursorManager.SetPlayerInControl(controllerWhoPausedGame);
				mIsGamePaused = true;
				PauseGame(controllerWhoPausedGame, false, null);
				// Remembered so UnPauseGame can hand the cursor back to the player who paused.
				mPausedByController = controllerWhoPausedGame;
			}
			else
			{
				// Clear the flag before UnPauseGame so it takes the full resume branch instead of
				// redisplaying the menu. ProcessClicked and OnYesButton keep the same order.
				mIsGamePaused = false;
				UnPauseGame();
			}
		}
	}	
		
	//--------------------------------------------------
	public override void ProcessClicked(UiItem item)
	{
		if (!WiiManager.pIsGamePaused)
		{
			return;
		}
		
		// If the help menu is up, we don't handle any clicks on this one
		if (mHelpUi != null && mHelpUi.enabled == true)
		{
			return;
		}

		base.ProcessClicked(item);

		string itemname = item.GetName();
		
		if (itemname == "BtnResume")
		{
			mIsGamePaused = false;
			UnPauseGame();

		}
		else if (itemname == "BtnQuit")
		{
			mIsGamePaused = false;
			Quit();
		}
		else if (itemname == "BtnRetry")
		{
			mIsGamePaused = false;
			UnPauseGame();

			// UnPauseGame runs first so timeScale is back to 1 before the restart, as long as no
			// dialog holds a controller.
			mGameManagerInstance.SendMessage("RestartGame");
		}
		else if (itemname == "BtnHelp")
		{
			if (mHelpUi != null)
			{
				SetVisibility(false);
				UiInterface.SetExclusive(mHelpUi, WiiManager.pInstance.pInterfaceMask, 0.6f);
				mHelpUi.enabled = true;	
			}
		}
	}
	
	private void Quit()
	{			
		mGameManagerInstance.SendMessage("EndGame");
		if (mHelpUi != null)
		{
			mHelpUi.enabled = false;
		}
		// The main menu is driven by one controller.
		WiiInputControl.pNbControllers = 1;
		RsResourceManager.LoadLevel("GameMenu");
        UnPauseGame();
	}

	/// <summary>
	/// With controllerError true the menu stays hidden, and pause toggling is blocked until
	/// UnPauseGame clears the error. A given uiInterface takes exclusivity instead of this menu.
	/// </summary>
	public void PauseGame(int controllerNum, bool controllerError, UiInterface uiInterface)
	{
		if (mIsGamePaused)
		{
			// We're paused, but we're reseleting our character and it can affect our clean-up
			SetVisibility(false);
		}
		
		if (mGameManagerInstance != null)
		{
			mGameManagerInstance.SendMessage("StopEngineSounds");
		}
		WiiInputControl.StopWiiMoteAudioAndRumble();		// Turns off the wiimote rumbles and the audio

		// Either we've been given the UiInterface, or we're exclusive too
		UiInterface.SetExclusive((uiInterface != null) ? uiInterface : this, WiiManager.pInstance.pInterfaceMask, 0.6f);
		WiiManager.pWiiSystemFlags |= WiiSystemFlags.PAUSED;
		SetPriority(5);
		Time.timeScale = 0.0f;
		AudioListener.pause = true; // Stops all Wii Sound returned
		SnChannel.PauseAll();
		
		mIsControllerError = controllerError;
		
		if (!controllerError)  // The Pause Menu
		{
			SetVisibility(true);
			SetDisabled(false);
		}
	}
	
	/// <summary>
	/// There are three cases. If a generic dialog still owns a controller, it stays exclusive and
	/// this menu non-interactive. If the player still has the game paused, the dialog closes and
	/// the menu or help screen is restored. Otherwise play resumes.
	/// </summary>
	public void UnPauseGame()
	{
		if ( UiGenericDB.pControllerNum != -1 )
		{
			WiiManager.mDisableWiiMessageController = -1;
			UiGenericDB.pInstance.ShowDialogBox(false);
			
			SetInteractive(false);
			UiInterface.SetExclusive(UiGenericDB.pInstance, WiiManager.pInstance.pInterfaceMask, 0.6f);
		}
		else if (mIsGamePaused) // unpause logic
		{
			WiiManager.mDisableWiiMessageController = -1;
			UiGenericDB.pInstance.ShowDialogBox(false);
			
			WiiCursorManager.pShowCursor = true;
			WiiCursorManager.SetPlayerInControl(mPausedByController);
			mIsControllerError = false;
			
			if (mHelpUi != null)
			{
				// If the help menu was open, then make it exclusive again
				if (!mHelpUi.enabled)
				{
					SetInteractive(true);
					UiInterface.SetExclusive(this, WiiManager.pInstance.pInterfaceMask, 0.6f);
					SetVisibility(true);
				}
				else
				{
					mHelpUi.SetInteractive(true);
					UiInterface.SetExclusive(mHelpUi, WiiManager.pInstance.pInterfaceMask, 0.6f);
				}
				
			}	
			else
			{
 				SetInteractive(true);
				UiInterface.SetExclusive(this, WiiManager.pInstance.pInterfaceMask, 0.6f);
				SetVisibility(true);
			}
		}
		else
		{
			mIsControllerError = false;
			WiiManager.pWiiSystemFlags = WiiManager.pWiiSystemFlags & ~WiiSystemFlags.PAUSED;
			SetVisibility(false);
			SetDisabled(true);
			
			if (mGameManagerInstance != null )
			{
				mGameManagerInstance.SendMessage("StopEngineSounds");
			}
			
			ShowDialogBox(false);

			SetInteractive(true);
			
			UiInterface.SetExclusive(null, WiiManager.pInstance.pInterfaceMask, 0.6f);
		
			WiiCursorManager.SetPlayerInControl(0);
			WiiManager.mDisableWiiMessageController = -1;
			UiGenericDB.pInstance.enabled = false;
			// Consume this frame's input and restart the click delay so the resuming press does
			// not reach gameplay.
			UiInterface.MarkInputProcessed();
			DelayInput.RecordClickTime();
			Time.timeScale = 1.0f;
			AudioListener.pause = false; // Resumes all Wii Sound
			SnChannel.ResumeAll();
		}
	}
	
 	/// <summary>
 	/// Called by name through the generic dialog's _YesMessage.
 	/// </summary>
 	void OnYesButton()
 	{
		UiInterface.SetExclusive(null, WiiManager.pInstance.pInterfaceMask, 0.6f);
		WiiInputControl.pNbControllers = 1;
		WiiManager.mDisableWiiMessageController = -1;
		UiGenericDB.pInstance.HideControlSchemeItem();
		// With no dialog controller and mIsGamePaused false, the UnPauseGame inside Quit takes the
		// full resume branch.
		UiGenericDB.pControllerNum = -1;
		mIsControllerError = false;
		
		// We must hide the dialog box first because quitting causes everything to go away, including the dialog box
		// Plus, we turn off the pause 'ish
		ShowDialogBox(false);
		mIsGamePaused = false;
		// Set before Quit loads the main menu.
		mQuitToMainMenu.pValue = true;
		Quit();
 	}
	
	void OnNoButton()
	{
		WiiCursorManager.pShowCursor = false;
		
		ShowDialogBox(false);
		// Must follow ShowDialogBox, which sets this field to the current controller.
		WiiManager.mDisableWiiMessageController = -1;

		DelayInput.RecordClickTime();
		WiiCursorManager.SetPlayerInControl(-1);
	}
	
	/// <summary>
	/// Rewires the shared generic dialog to this object's callbacks on every call, even when
	/// hiding, and claims the current controller. Callers clear mDisableWiiMessageController
	/// afterwards.
	/// </summary>
	void ShowDialogBox(bool isActive)
	{
		WiiManager.mDisableWiiMessageController = WiiManager.pControllerNum;
		UiGenericDB.pInstance._MessageObject = this.gameObject;
		UiGenericDB.pInstance._YesMessage = "OnYesButton";
		UiGenericDB.pInstance._NoMessage = "OnNoButton";
		UiGenericDB.pInstance.SetPriority(5);
		UiGenericDB.pInstance.SetText("Return to the Main Menu?", false);
		if ( !UiGenericDB.pInstance.enabled )
		{
			UiGenericDB.pInstance.enabled = true;
		}
		UiGenericDB.pInstance.ShowDialogBox(isActive);
		
		if ( isActive )
		{
			WiiCursorManager.SetPlayerInControl(0);
			UiInterface.SetExclusive(UiGenericDB.pInstance, WiiManager.pInstance.pInterfaceMask, 0.6f);
		}
		else
		{
			
			UiInterface.SetExclusive(this, WiiManager.pInstance.pInterfaceMask, 0.6f);
		}
	}
	
	public void ProcessReset()
	{
		if ( RsResourceManager.IsResetEnabled() )
		{
			StartCoroutine( ResetLoadData( ) );
		}
	}
	
	/// <summary>
	/// Reloads the selected save slot, then waits one frame per check until loading and the last
	/// save finish. With no slot (-1) the reset runs at once.
	/// </summary>
	IEnumerator ResetLoadData( )
	{
		bool PlayerSlotInitialized = false;
		
		if(PlayerData.pSlotIndex != -1)
		{

			WiiManager.LoadUserDataBySlot(PlayerData.pSlotIndex, true);
			PlayerSlotInitialized = true;
		}

		// Restores the controller count that Quit set to 1.
		WiiInputControl.pNbControllers = (uint)PlayerManager.pNumPlayers;
		
		while ( PlayerSlotInitialized && ( !WiiManager.pIsLoaded || !WiiManager.pLastSaveComplete ) )
		{
			yield return 0;
		}

		RsResourceManager.ProcessReset();
		yield return 1;
	}
}
