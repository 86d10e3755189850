/*
 * Runs the top-level main menu and gives other screens access to shared objects. Awake stores the
 * instance in a static field, so pInstance returns the UiMainMenu that woke most recently.
 * GetReferences finds each sibling screen and the KartInfo component once, and read-only
 * properties expose several of them; for example, pKartInfo feeds the kart-select stat bars.
 * ProcessClicked maps a clicked button name to a screen change: it hides and disables this menu,
 * shows and enables the target screen, and plays a forward or backward sound. Static sound helpers
 * let any screen play menu sounds through the stored instance.
 */
using UnityEngine;

public class UiMainMenu : UiScrollButtons
{
    #region Variables
    UiProfiles mUiProfiles;
	UiGameMode mUiGameMode;
	UiGameMode mUiGameModeMP;

	UiCredits mUiCredits;
	UiHelp mUiHelp;
	UiUnlockCodes mUIUnlockCodes;
	UiCareerAchievements mUiCareerAchievements;

	UiCharacters mUiCharacters;
	UiNumberOfPlayers mUiNumberOfPlayers;
	UiKarts mUiKarts;
    UiKartsMP mUiKartsMP;
	UiDifficulty mUiDifficulty;
	
	UiCharactersMPWithTab mUiCharactersMP;
	UiTrackSelection mUiTrackSelection;

	UiWorldMap mUiWorldMap;

	KartInfo mKartInfo;
	
	/// <summary>
	/// Overwritten with the clicked item's name on each ProcessClicked.
	/// </summary>
	string mItemName = "";

	#region Sound
    public AudioClip _SndMenuForward;
    public AudioClip _SndMenuBackward;
    public AudioClip _SndMenuRotateRight;
    public AudioClip _SndMenuRotateLeft;
	
	#endregion Sound
	
	/// <summary>
	/// Null until a UiMainMenu has run Awake; the static sound helpers check for this.
	/// </summary>
	static UiMainMenu mInstance;
	#endregion Variables
	
	public UiMainMenu(){}

    public static UiMainMenu pInstance
    {
        get { return mInstance; }
    }

    public override void Awake()
	{
		mInstance = this;
		base.Awake();
    }

    public UiWorldMap pUiWorldMap
    {
        get { return mUiWorldMap; }
    }

    public UiCharactersMPWithTab pUiCharactersMP
    {
        get { return mUiCharactersMP; }
    }

    /// <summary>
    /// Null until GetReferences has run; read each frame by the per-player kart-select panels.
    /// </summary>
    public KartInfo pKartInfo
    {
        get { return mKartInfo; }
    }

    public UiKarts pUiKarts
    {
        get { return mUiKarts; }
    }

    public UiProfiles pUiProfiles
    {
        get { return mUiProfiles; }
    }

    public UiCharacters pUiCharacters
    {
        get { return mUiCharacters; }
    }

    public UiNumberOfPlayers pUiNumberOfPlayers
    {
        get { return mUiNumberOfPlayers; }
    }

    public UiDifficulty pUiDifficulty
    {
        get { return mUiDifficulty; }
    }

    public UiTrackSelection pUiTrackSelection
    {
        get { return mUiTrackSelection; }
    }

    public UiKartsMP pUiKartsMP
    {
        get { return mUiKartsMP; }
    }
	
	public void GetReferences()
	{
		// The whole block is guarded on mUiCredits, so it runs once a UiCredits is found; if none
		// exists, every call searches again.
		if (mUiCredits == null)
        {
			mUiCredits = (UiCredits)FindObjectOfType(typeof(UiCredits));
			mUiProfiles = (UiProfiles)FindObjectOfType(typeof(UiProfiles));
			
			mUiCharacters = (UiCharacters)FindObjectOfType(typeof(UiCharacters));
			mUiNumberOfPlayers = (UiNumberOfPlayers)FindObjectOfType(typeof(UiNumberOfPlayers));
			mUiKarts = (UiKarts)FindObjectOfType(typeof(UiKarts));
			
			mUiDifficulty = (UiDifficulty)FindObjectOfType(typeof(UiDifficulty));
			
			mKartInfo = (KartInfo)FindObjectOfType(typeof(KartInfo));
			
			mUiCharactersMP = (UiCharactersMPWithTab)FindObjectOfType(typeof(UiCharactersMPWithTab));
			mUiTrackSelection = (UiTrackSelection)FindObjectOfType(typeof(UiTrackSelection));
			
			mUiWorldMap = (UiWorldMap)FindObjectOfType(typeof(UiWorldMap));
            mUiKartsMP = (UiKartsMP)FindObjectOfType(typeof(UiKartsMP));

			mUiHelp = (UiHelp)FindObjectOfType(typeof( UiHelp ));

			mUiCareerAchievements = (UiCareerAchievements)FindObjectOfType( typeof( UiCareerAchievements ) );

			mUIUnlockCodes = (UiUnlockCodes)FindObjectOfType( typeof( UiUnlockCodes ) );
			
			// The unlock-codes screen starts hidden and disabled, and stays so until BtnBonusCodes
			// opens it.
			mUIUnlockCodes.Show(false);
			mUIUnlockCodes.enabled = false;
			
			// Both game-mode screens have the UiGameMode type, so FindObjectOfType cannot tell
			// them apart; they are found by GameObject name instead. Each is filled only if its
			// object exists and the field is still empty.
			GameObject o = GameObject.Find( "PfUiGameMode" );
			if ( o!= null && mUiGameMode == null )
			{
				mUiGameMode = (UiGameMode)o.GetComponent(typeof(UiGameMode));
			}
			
			o = GameObject.Find( "PfUiGameModeMP" );
			if ( o!= null && mUiGameModeMP == null )
			{
				mUiGameModeMP = (UiGameMode)o.GetComponent(typeof(UiGameMode));
			}
		}
	}
	
	// Use this for initialization
	public override void Start()
	{
		base.Start();
		
		GetReferences();
		mItemIndex = 0;
	}
	
	public override void OnEnable()
	{
		// A fresh six-entry array is built on every enable. The buttons and the two note items are
		// set before base.OnEnable runs.
		mButtons = new UiItem[6];
		mButtons[0] = FindItem( "BtnSinglePlayer" );
		mButtons[1] = FindItem( "BtnMultiPlayer" );
		mButtons[2] = FindItem( "BtnAchievements" );
		mButtons[3] = FindItem( "BtnBonusCodes" );
		mButtons[4] = FindItem( "BtnCredits" );
		mButtons[5] = FindItem( "BtnHelp" );
		
		mNoteClassic = FindItem( "AniMenuNoteClassic" ) ;
		mNoteRemote = FindItem( "AniMenuNoteRemote" ) ;
		
		base.OnEnable();
		
		
		//  Stop VO 
		SnChannel.StopPool("VO_Profile_Pool");
		
		// Voice-over still playing when this menu opens is stopped, first the profile pool and
		// then SoundManager's VO.
		SoundManager.StopVO();
	}
	
	/// <summary>
	/// Same hide-then-show change as the ProcessClicked branches, kept separate for BtnCredits.
	/// </summary>
	void ShowCredits()
	{
		enabled = false;
		Show( false );
		mUiCredits.enabled = true;
		mUiCredits.Show( true );
		
		PlayAdvanceMenuSound(true);
	}

    public override void ProcessClicked(UiItem inItem)
    {
        // If we are animating, don't check for click
        if (pSlideTimer != 0f)
            return;

        // Base click handling runs before the item name is checked.
        base.ProcessClicked(inItem);

        mItemName = inItem.GetName();

        if (mItemName == "BtnSinglePlayer")
        {
            // The player flags are written only when a PlayerManager instance exists; the screen
            // change happens either way.
            if (PlayerManager.pInstance != null)
            {
                PlayerManager.pIsSinglePlayer = true;
                PlayerManager.pNumPlayers = 1;
            }

            Debug.Log("SinglePlayer");
            UiGameMenu.pMenuScreen = MenuScreen.GAMEMODE_SP;

            enabled = false;
            Show(false);
            mUiGameMode.Show(true);
            mUiGameMode.enabled = true;

            PlayAdvanceMenuSound(true);
        }
        else
            if (mItemName == "BtnMultiPlayer")
            {
                if (PlayerManager.pInstance != null)
                {
                    // Multiplayer clears pIsSinglePlayer but leaves pNumPlayers unchanged.
                    PlayerManager.pIsSinglePlayer = false;
                }

                Debug.Log("MultiPlayer");
                UiGameMenu.pMenuScreen = MenuScreen.GAMEMODE_MP;

                // Like other choices, this menu is hidden before the multiplayer mode screen
                // is shown.
                enabled = false;
                Show(false);
                mUiGameModeMP.Show(true);
                mUiGameModeMP.enabled = true;

                PlayAdvanceMenuSound(true);
            }
            else
                if (mItemName == "BtnAchievements")
                {
                    Show(false);
                    enabled = false;

                    mUiCareerAchievements.Show(true);
                    mUiCareerAchievements.enabled = true;

                    PlayAdvanceMenuSound(true);
                }
                else
                    if (mItemName == "BtnBonusCodes")
                    {
                        Show(false);
                        // This branch enables the target before showing it and disables this menu
                        // last; the end state matches the other branches.
                        mUIUnlockCodes.enabled = true;
                        mUIUnlockCodes.Show(true);

                        PlayAdvanceMenuSound(true);
                        enabled = false;
                    }
                    else
                        if (mItemName == "BtnCredits")
                        {
                            ShowCredits();
                        }
                        else
                            if (mItemName == "BtnBack")
                            {
                                // BtnBack returns to the profiles screen and is the only branch
                                // here that plays the backward sound.
                                Show(false);
                                enabled = false;

                                mUiProfiles.Show(true);
                                mUiProfiles.enabled = true;

                                PlayAdvanceMenuSound(false);

                            }
                            else
                                if (mItemName == "BtnOkay")
                                {
                                    // BtnOkay opens the single-player game-mode screen without
                                    // touching the PlayerManager flags.
                                    Show(false);
                                    enabled = false;

                                    mUiGameMode.Show(true);
                                    mUiGameMode.enabled = true;

                                    PlayAdvanceMenuSound(true);
                                }
                                else
                                    if (mItemName == "BtnHelp")
                                    {
                                        // Screens gated on DelayInput.HasTimeElapsed, such as the
                                        // kart-select panels, measure their input delay from this
                                        // click.
                                        DelayInput.RecordClickTime();
                                        
                                        enabled = false;
                                        Show(false);

                                        mUiHelp.enabled = true;
                                        mUiHelp.Show(true);

                                        PlayAdvanceMenuSound(true);
                                    }
    }
	
	/// <summary>
	/// Does nothing when no instance exists or the clip for that direction is unassigned; sounds
	/// play on "SFX_Pool".
	/// </summary>
	public static void PlayMenuRotateSound(bool isLeft)
	{
		if(pInstance != null)
		{
			if(isLeft)
			{
				if(pInstance._SndMenuRotateLeft != null)
					SoundManager.PlaySound(pInstance._SndMenuRotateLeft, "SFX_Pool");
			}
			else
			{
				if(pInstance._SndMenuRotateRight != null)
					SoundManager.PlaySound(pInstance._SndMenuRotateRight, "SFX_Pool");
			}
		}
	}
	
	/// <summary>
	/// Same null checks as PlayMenuRotateSound; true picks _SndMenuForward, false picks
	/// _SndMenuBackward.
	/// </summary>
	public static void PlayAdvanceMenuSound(bool isForward)
	{
		if(pInstance != null)
		{
			if(isForward)
			{
				if(pInstance._SndMenuForward != null)
					SoundManager.PlaySound(pInstance._SndMenuForward, "SFX_Pool");
			}
			else
			{
				if(pInstance._SndMenuBackward != null)
					SoundManager.PlaySound(pInstance._SndMenuBackward, "SFX_Pool");
			}
		}
	}
	

	public override void Update()
	{
		base.Update();
		
		// Update our controller type for the next screen
		CheckControllerType();
	}
	
	/// <summary>
	/// Picks the single-player or multiplayer game-mode screen from PlayerManager.pIsSinglePlayer.
	/// GetReferences runs first, so this works even before Start.
	/// </summary>
	public void ShowGameModeUI(bool inEnable)
	{
		GetReferences();
		
		if (PlayerManager.pIsSinglePlayer)
		{
			mUiGameMode.Show(inEnable);
			mUiGameMode.enabled = inEnable;
		}
		else
		{
			mUiGameModeMP.Show(inEnable);
			mUiGameModeMP.enabled = inEnable;
		}
	}
}
