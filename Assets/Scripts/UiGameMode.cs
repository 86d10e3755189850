/// <summary>
/// Different game modes available to single player mode.
/// </summary>
public class UiGameMode : UiScrollButtons
{
	#region Public Methods
    /// <summary>
    /// Initializes everything.
    /// </summary>
    public override void Start()
    {
        base.Start();
    }

	/// <summary>
	/// Initialize references.
	/// </summary>
	public override void OnEnable()
	{
		// Multiplayer (a PlayerManager present and not single player) gets four buttons with no
		// time attack; single player, or no PlayerManager, gets five. The array is rebuilt on
		// every enable, so it follows the current player mode.
		if ((PlayerManager.pInstance != null) && PlayerManager.pIsSinglePlayer == false)
		{
			mButtons = new UiItem[4];
			mButtons[0] = FindItem("BtnSingleRace");
			mButtons[1] = FindItem("BtnSurvival");
			mButtons[2] = FindItem("BtnCollection");
			mButtons[3] = FindItem("BtnGrandPrix");
		}
		else
		{
			mButtons = new UiItem[5];
			mButtons[0] = FindItem("BtnSingleRace");
			mButtons[1] = FindItem("BtnSurvival");
			mButtons[2] = FindItem("BtnTimeAttack");
			mButtons[3] = FindItem("BtnCollection");
            mButtons[4] = FindItem("BtnGrandPrix");
		}

		// The note items are looked up only once; a null mNoteRemote marks the first enable.
		if (mNoteRemote == null)
		{
			mNoteRemote = FindItem("AniMenuNoteRemote");
			mNoteClassic = FindItem("AniMenuNoteClassic");
		}
		base.OnEnable();
	}

	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	public override void Update()
	{
		base.Update();
		CheckControllerType();
	}

	/// <summary>
	/// Respond to button presses.
	/// </summary>
	/// <param name="item">UiItem that was pressed</param>
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);
		string buttonClicked = item.GetName();

		// Each mode button sets GameManager.pGameMode and advances; BtnOkay advances without
		// setting a mode, so the last stored mode stays.
		if (buttonClicked == "BtnSingleRace")
		{
            GameManager.pGameMode = GameModes.SINGLERACE;
			MoveToNextScreen();
		}
		else if (buttonClicked == "BtnTimeAttack")
		{
            GameManager.pGameMode = GameModes.TIMEATTACK;
			MoveToNextScreen();
		}
        else if (buttonClicked == "BtnSurvival")
		{
            GameManager.pGameMode = GameModes.SURVIVAL;
			MoveToNextScreen();
		}
        else if (buttonClicked == "BtnCollection")
        {
            GameManager.pGameMode = GameModes.COLLECTION_RACE;
            MoveToNextScreen();
        }
        else if (buttonClicked == "BtnGrandPrix")
        {
            GameManager.pGameMode = GameModes.GRAND_PRIX;
            MoveToNextScreen();
        }
		else if (buttonClicked == "BtnBack")
		{
			// Back returns to the main menu and plays the advance sound with false.
			enabled = false;
            Show(false);

            UiMainMenu.pInstance.Show(true);
            UiMainMenu.pInstance.enabled = true;

            UiMainMenu.PlayAdvanceMenuSound(false);
		}
		else if (buttonClicked == "BtnOkay")
		{
			MoveToNextScreen();
		}
	}
	#endregion

	#region Private Methods
	/// <summary>
	/// Move to the character screen or continue with the menu.
	/// </summary>
	private void MoveToNextScreen()
	{
        enabled = false;
        Show(false);

        // This inverts the multiplayer test in OnEnable: no PlayerManager or single player goes to
        // character select, and multiplayer goes to the number of players screen.
        if (PlayerManager.pInstance == null || PlayerManager.pIsSinglePlayer)
        {
            UiMainMenu.pInstance.pUiCharacters.Show(true);
            UiMainMenu.pInstance.pUiCharacters.enabled = true;
        }
        else
        {
            UiMainMenu.pInstance.pUiNumberOfPlayers.Show(true);
            UiMainMenu.pInstance.pUiNumberOfPlayers.enabled = true;
        }

        UiMainMenu.PlayAdvanceMenuSound(true);
	}
	#endregion
}
