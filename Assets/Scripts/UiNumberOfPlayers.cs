/*
 * Lets the player pick a 2, 3 or 4 player game, then checks that the extra Wii Remotes are
 * connected before moving on to the multiplayer character screen. A click on a player button
 * stores the count in PlayerManager.pNumPlayers and calls MoveToNextScreen, which runs
 * CheckControllers. A missing remote opens the shared UiGenericDB dialog and sets
 * mIsControllerError, which blocks clicks. Update then watches that remote and closes the dialog
 * through DisableDialogBox once the remote reports fine, the player presses A, or the dialog was
 * closed elsewhere and all remotes pass.
 */
using UnityEngine;

public class UiNumberOfPlayers : UiScrollButtons
{
    /// <summary>
    /// Set together by CheckControllers and cleared together by DisableDialogBox;
    /// mControllerErrorNum holds the index of the first missing remote, or -1.
    /// </summary>
    bool mIsControllerError = false;
    int mControllerErrorNum = -1;
    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    public override void OnEnable()
    {
        mButtons = new UiItem[3];
        mButtons[0] = FindItem("Btn2Players");
        mButtons[1] = FindItem("Btn3Players");
        mButtons[2] = FindItem("Btn4Players");
		if(mNoteRemote == null)
		{
			mNoteRemote = FindItem("AniMenuNoteRemote");
			mNoteClassic = FindItem("AniMenuNoteClassic");
		}
        base.OnEnable();

        // Only the first controller counts while this screen is shown; MoveToNextScreen raises the
        // count after a selection.
        WiiInputControl.pNbControllers = 1;
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
        if (mIsControllerError && UiGenericDB.pControllerNum == -1)
        {
            WiiRemote aRemote = WiiInput.GetControllerState((uint)mControllerErrorNum);
            // If the dialog was closed elsewhere, the check runs again; it either reopens the
            // dialog for the next missing remote or clears the error state.
            if (UiGenericDB.pControllerNum == -1 && !UiGenericDB.pInstance.enabled)
            {
                if (CheckControllers())
                {
                    DisableDialogBox();
                }
                return;
            }
            // The DelayInput check keeps the press that opened the dialog from closing it at once.
            if ((DelayInput.HasTimeElapsed() && WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicA, WiiButton.WiiButtonA, KeyCode.A))
                || aRemote.error == WiiErrorStatus.Fine)
            {
				DisableDialogBox();
            }            
        }
        CheckControllerType();
    }
	
	/// <summary>
    /// Disables the dialog box.
    /// </summary>
    void DisableDialogBox()
    {
        mControllerErrorNum = -1;
        mIsControllerError = false;
        UiGenericDB.pInstance.enabled = false;
        SetInteractive(true);
        // Starts a new input delay so the closing press is not also read as a menu click.
        DelayInput.RecordClickTime();
    }
	
    public override void OnGUI()
    {
        base.OnGUI();
    }

    public override void ProcessClicked(UiItem item)
    {
        base.ProcessClicked(item);

        if (mIsControllerError)
            return;

        if (!DelayInput.HasTimeElapsed())
            return;

        string itemName = item.GetName();

        if (itemName == "BtnBack")
        {
            base.enabled = false;
            UiMainMenu.pInstance.ShowGameModeUI(true);
            UiMainMenu.PlayAdvanceMenuSound(false);
        }
        else if (itemName == "Btn2Players" || itemName == "Btn3Players" || itemName == "Btn4Players")
        {
            string fixedString = "Btn";
            // Takes the one character after "Btn": "Btn3Players" gives "3", so pNumPlayers becomes
            // 3.
            itemName = itemName.Substring(fixedString.Length, 1);
            int val = 0;
            bool isSucessful = int.TryParse(itemName, out val);
            if (isSucessful)
            {
                PlayerManager.pNumPlayers = val;
                MoveToNextScreen();
            }
        }
    }

    /// <summary>
    /// Checks that the controllers of all players are connected.
    /// </summary>
    /// <returns>
    /// True if all controllers are connected.
    /// </returns>
    bool CheckControllers()
    {
        if (Application.isEditor)
            return true;

        // Starts at 1, so controller 0 is not checked; with 3 players, remotes 1 and 2 are tested
        // and the dialog names player i + 1.
        for (uint i = 1; i < PlayerManager.pNumPlayers; i++)
        {
            WiiRemote aRemote = WiiInput.GetControllerState(i);
            if (aRemote.error == WiiErrorStatus.NoRemote)
            {
                mControllerErrorNum = (int)i;
                mIsControllerError = true;
                SetInteractive(false);
                UiGenericDB.pInstance.enabled = true;
                UiGenericDB.pInstance.ShowBackgroundAndText(true);
                UiGenericDB.pInstance.SetButtonVisibility(false, false, false, false, true);
                UiGenericDB.pInstance.SetText("Player " + (i + 1) + " Connect your \n Wii Remote", false);
                DelayInput.RecordClickTime();
                WiiCursorManager.pShowCursor = false;
                return false;
            }
        }
        return true;
    }

    void MoveToNextScreen()
    {
        if (CheckControllers())
        {
            // The controller count grows from 1 to the player count only after every remote
            // passes.
            WiiInputControl.pNbControllers = (uint)PlayerManager.pNumPlayers;
            WiiInputControl.SetDeviceTypes();
            base.enabled = false;
            Show(false);
            UiMainMenu.pInstance.pUiCharactersMP.Show(true);
            UiMainMenu.pInstance.pUiCharactersMP.enabled = true;
            UiMainMenu.PlayAdvanceMenuSound(true);
        }
    }

}
