using UnityEngine;

/// <summary>
/// Handles the user interface process for viewing the help screens.
/// </summary>
public class UiHelp : UiTabButton
{
    #region Private Fields
    /// <summary>
    /// The current help page we are viewing
    /// </summary>
    private int mHelpIndex;
    #endregion

    #region Public Fields
    /// <summary>
    /// Voice overs for each page
    /// </summary>
    public AudioClip[] _WiiMoteHelp;
    public AudioClip[] _NunchukHelp;
    public AudioClip[] _ClassicHelp;
    #endregion

	/// <summary>
	/// The different images we can display for help
	/// </summary>
    private UiItem[] mItems = new UiItem[3];

    #region Public Methods
    /// <summary>
    /// Keep the help screen alive across level loads.
    /// </summary>
    public override void Awake()
    {
        // The help screen stays alive across level loads, so it can open from the pause menu
        // during a race.
        Object.DontDestroyOnLoad(gameObject);
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Update the current ui help.
    /// </summary>
    public override void Update()
    {
        base.Update();

        // The pointer cursor is hidden on every frame while help is open.
        if (WiiCursorManager.pShowCursor)
        {
            WiiCursorManager.pShowCursor = false;
        }

        // In the editor, K and L stand in for the previous and next buttons.
        if (Application.isEditor)
        {
            if (Input.GetKeyUp(KeyCode.K))
            {
                ProcessClicked(FindItem(ButtonConfig.BTN_PREVIOUS));
            }
            else if (Input.GetKeyUp(KeyCode.L))
            {
                ProcessClicked(FindItem(ButtonConfig.BTN_NEXT));
            }
        }

        CheckControllerType();
    }

    /// <summary>
    /// Handle button presses.
    /// </summary>
    public override void ProcessClicked(UiItem item)
    {
        base.ProcessClicked(item);

        // Clicks are ignored until the input delay has passed, so one press does not act twice.
        if (!DelayInput.HasTimeElapsed())
        {
            return;
        }

        string buttonClicked = item.GetName();

        if (buttonClicked == "BtnNext")
        {
            ShowNext();
        }
        else if (buttonClicked == "BtnPrevious")
        {
            ShowPrevious();
        }
        else if (buttonClicked == "BtnBack")
        {
			// With no pause-menu game manager, help was opened from the main menu; otherwise
			// control returns to the pause menu.
			if (UiPauseMenu.pGameManagerInstance == null)
			{
				// back to main menu
                enabled = false;
                Show(false);

				UiMainMenu.pInstance.enabled = true;
				UiMainMenu.pInstance.Show(true);
			}
			else
			{
				// back to pause menu
                enabled = false;

				// Records the click time so the pause menu ignores this same press.
				DelayInput.RecordClickTime();
				UiPauseMenu.pInstance.SetVisibility(true);
				UiInterface.SetExclusive(UiPauseMenu.pInstance, WiiManager.pInstance.pInterfaceMask, 0.6f);

				if (UiPauseMenu.mIsGamePaused)
				{
					UiPauseMenu.pInstance.UnPauseGame();
                    // Stop all of pause sounds
                    SnIChannel mMenuSnd = SnChannel.AcquireChannel("PAUSE_MODE_POOL", true);
                    if (mMenuSnd != null)
                    {
                        // Pauses the audio listener and stops the pause-mode channel, undoing what
                        // ShowImage resumed.
                        AudioListener.pause = true;
                        mMenuSnd.Stop();
                    }
				}
			}
        }
    }

	/// <summary>
	/// Initialize ui help.
	/// </summary>
	public override void OnEnable()
	{
        base.OnEnable();
        SetKeyConfig(true);
        SetVisibility(true);

		// Help always opens on the first page, the Wii Remote page.
		mHelpIndex = 0;
        GetReferences();
		ShowImage();

		if (mNoteRemote == null)
		{
			mNoteClassic = FindItem("AniMenuNoteClassic");
			mNoteRemote = FindItem("AniMenuNoteRemote");
		}

        // Set it to what the original was so changing is okay.
        mKartTabs = 0;
        mSkipItems = 1;
        mColumnSize = 1;
        mRowSize = 2;
        mScrollAllFourDirections = false;
        // mActiveControllNum is taken from the pause menu, so UiPauseMenu.pInstance must exist
        // even when help is opened from the main menu.
        mActiveControllNum = UiPauseMenu.pInstance.pActiveController;
        WiiCursorManager.pShowCursor = false;
	}
    #endregion

    #region Private Methods
    /// <summary>
    /// Initialize all references.
    /// </summary>
    private void GetReferences()
    {
        // Pages are looked up once; the names BkgHelp0 to BkgHelp2 match page indices 0 to 2.
        if (mItems.Length > 0 && mItems[0] == null)
        {
            for (int index = 0; index < 3; ++index)
            {
                mItems[index] = FindItem("BkgHelp" + index);
            }
        }
    }

    /// <summary>
    /// Show the appropriate page and plays voice over.
    /// </summary>
    private void ShowImage()
    {
        for (int index = 0; index < 3; index++)
        {
            if (mHelpIndex == index)
            {
                mItems[index].SetVisibility(true);
            }
            else
            {
                mItems[index].SetVisibility(false);
            }
        }

        string poolName = "VO_Pool";
        // During a paused race the voice-over plays on the pause-mode channel, and engine sounds
        // are cleared so they do not play over it.
        if (UiPauseMenu.pIsGamePaused)
        {
            // Its in the gameplay
            // Stop the current instruction 
            SnIChannel mMenuSnd = SnChannel.AcquireChannel("PAUSE_MODE_POOL", true);
            if (mMenuSnd != null)
            {
                poolName = "PAUSE_MODE_POOL";
                AudioListener.pause = false;
                mMenuSnd.Resume();
                if (SoundManager.pInstance != null)
                {
                    SoundManager.pInstance.ClearEngineSounds();
                }
            }
        }    

        // Page 0 plays the Wii Remote clips, page 1 the Nunchuk clips, and any other index the
        // Classic controller clips.
        if (mHelpIndex == 0)
        {
            SoundManager.PlayQueuedClips(poolName, _WiiMoteHelp, gameObject);
        }
        else if (mHelpIndex == 1)
        {
            SoundManager.PlayQueuedClips(poolName, _NunchukHelp, gameObject);
        }
        else
        {
            SoundManager.PlayQueuedClips(poolName, _ClassicHelp, gameObject);
        }
    }

    /// <summary>
    /// Show the next page.
    /// </summary>
    private void ShowNext()
    {
        mHelpIndex++;

        // Pages wrap around, so next from page 2 goes to 0 and previous from 0 goes to 2.
        if (mHelpIndex > 2)
        {
            mHelpIndex = 0;
        }

        ShowImage();
    }

    /// <summary>
    /// Show the previous page.
    /// </summary>
    private void ShowPrevious()
    {
        mHelpIndex--;

        if (mHelpIndex < 0)
        {
            mHelpIndex = 2;
        }

        ShowImage();
    }

	/// <summary>
	/// Handle + button click
	/// </summary>
	public override void ButtonPlus()
	{
		base.ButtonPlus();
		ShowNext();
	}

	/// <summary>
	/// Handle - button click
	/// </summary>
	public override void ButtonMinus()
	{
		base.ButtonMinus();
		ShowPrevious();
	}
	#endregion
}
