/*
 * Lets the player choose easy, medium or hard, stores the choice in GameManager.pDifficulty and
 * then hands control to the grand prix screen or the world map, depending on the game mode. Start
 * looks up the neighbouring screens once by type, and OnEnable fills the scrollable button list.
 * Update checks the controller each frame, and while there is a controller error only the back
 * button is acted on. Every screen change disables and hides this screen, then shows and enables
 * the next one and plays the advance sound.
 */
using UnityEngine;

/// <summary>
/// Difficulty-related menu.
/// </summary>
public class UiDifficulty : UiScrollButtons
{
	#region Private Fields
	/// <summary>
	/// Buttons that need to be handled/processed.
	/// </summary>
	private UiItem mBtnOkay;

	/// <summary>
	/// Reference to others menu screens.
	/// </summary>
	private UiWorldMap mUiWorldMap;
    /// <summary>
    /// Back targets: single player returns to mUiKarts, a controller error returns to
    /// mUiNumPlayers, and otherwise mUiKartsMP.
    /// </summary>
    private UiKartsMP mUiKartsMP;
    private UiKarts mUiKarts;
    private UiNumberOfPlayers mUiNumPlayers;
    private UiGrandPrix mGrandPrix;
	#endregion
    #region Public Methods
    /// <summary>
    /// Update references
    /// </summary>
    public override void Start()
    {
        base.Start();
        // Each lookup runs once; only mGrandPrix is null-checked before use, so the other screens
        // are expected to exist in the scene.
        mUiWorldMap = Object.FindObjectOfType(typeof(UiWorldMap)) as UiWorldMap;
        mUiKartsMP = Object.FindObjectOfType(typeof(UiKartsMP)) as UiKartsMP;
        mUiKarts = Object.FindObjectOfType(typeof(UiKarts)) as UiKarts;
        mUiNumPlayers = Object.FindObjectOfType(typeof(UiNumberOfPlayers)) as UiNumberOfPlayers;
        mGrandPrix = Object.FindObjectOfType(typeof(UiGrandPrix)) as UiGrandPrix;
    }

	/// <summary>
	/// Initiliaze references.
	/// </summary>
	public override void OnEnable()
	{
		if (mButtons == null)
		{
			// Array order is the scroll order: 0 easy, 1 medium, 2 hard; it is built only on the
			// first enable.
			mButtons = new UiItem[3];
			mButtons[0] = FindItem("BtnDifficultyEasy");
			mButtons[1] = FindItem("BtnDifficultyMedium");
			mButtons[2] = FindItem("BtnDifficultyHard");
		}

		// Moved up here since we need this before the clickable is enabled in base class.
		mBtnOkay = FindItem("BtnOkay");
		// Okay stays disabled until a click reaches the end of ProcessClicked, which re-enables
		// it.
		mBtnOkay.SetDisabled(true);

		if (mNoteRemote == null)
		{
			mNoteRemote = FindItem("AniMenuNoteRemote");
			mNoteClassic = FindItem("AniMenuNoteClassic");
		}
		base.OnEnable();
	}

	/// <summary>
	/// Handles the logic in the main loop.
	/// </summary>
	public override void Update()
	{
		base.Update();
		CheckControllerError();
		CheckControllerType();

		if (mIsError)
		{
            if (WiiInputControl.WiiCheckForButtonDown(
			    0, WiiButton.ClassicB,
			    WiiButton.B | WiiButton.Minus | WiiButton.Left | WiiButton.Up,
			    KeyCode.B))
			{
				ProcessClicked(FindItem(ButtonConfig.BTN_BACK));
			}
		}
	}

	/// <summary>
	/// Respond to button presses.
	/// </summary>
	/// <param name="item">UiItem that was pressed</param>
	public override void ProcessClicked(UiItem item)
	{
        base.ProcessClicked(item);
        string buttonClicked = item.GetName();

        // While in error, base processing still runs, but any button except BtnBack stops here.
        if (mIsError && buttonClicked != "BtnBack")
        {
            return;
        }

        if (buttonClicked == "BtnDifficultyEasy")
        {
            GameManager.pDifficulty = Difficulty.EASY;
            MoveToNextScreen();
        }
        else if (buttonClicked == "BtnDifficultyMedium")
        {
            GameManager.pDifficulty = Difficulty.MEDIUM;
			MoveToNextScreen();
        }
        else if (buttonClicked == "BtnDifficultyHard")
        {
            GameManager.pDifficulty = Difficulty.HARD;
			MoveToNextScreen();
        }
        else if (buttonClicked == "BtnBack")
        {
            enabled = false;
            Show(false);
            // A missing PlayerManager skips this branch, so it falls to the error or multiplayer
            // case.
            if ((PlayerManager.pInstance != null) && PlayerManager.pIsSinglePlayer)
            {
                UiProfiles.mCharacterPlane.active = true;
                mUiKarts.Show(true);
                mUiKarts.enabled = true;
            }
            else if (mIsError)
            {
                mUiNumPlayers.Show(true);
                mUiNumPlayers.enabled = true;
            }
            else
            {
                UiProfiles.mCharacterPlane.active = true;
                mUiKartsMP.Show(true);
                mUiKartsMP.enabled = true;
            }

            UiMainMenu.PlayAdvanceMenuSound(false);
        }
        else if (buttonClicked == "BtnOkay")
        {
            MoveToNextScreen();
        }
		// Reached by every click that passes the error check, including back and the difficulty
		// buttons.
		mBtnOkay.SetDisabled(false);
	}
	#endregion

	#region Private Methods
	/// <summary>
	/// Move to the grand prix screen or the world map.
	/// </summary>
	private void MoveToNextScreen()
	{
        enabled = false;
        Show(false);

        // SetScreen hides and disables this screen again and records it as where the grand prix
        // screen's back button returns.
        if (GameManager.pGameMode == GameModes.GRAND_PRIX)
        {
            if (mGrandPrix != null)
            {
                mGrandPrix.SetScreen(this);
            }
        }
        else
        {
		    mUiWorldMap.Show(true);
		    mUiWorldMap.enabled = true;
        }

        UiMainMenu.PlayAdvanceMenuSound(true);
	}
	#endregion
}
