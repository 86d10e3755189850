/*
 * Runs the save-slot screen: each of the three slot buttons shows its profile name. Clicking a
 * named slot loads it and opens the main menu, and clicking an empty one hands over to the
 * on-screen keyboard. Pressing minus on a named slot opens a delete confirmation whose Yes
 * callback resets the profile, saves and refreshes through WaitForSave. PlayerData.pSlotIndex,
 * one-based, is the shared state: GetSlotIndex and LoadSlotInfo write it, and CheckValidProfile
 * and DeleteProfile read it. When Start finds the game returning from play, it skips this screen
 * and reopens the main menu or a game mode screen instead.
 */
using UnityEngine;
using System.Collections;

public class UiProfiles : UiScrollButtons
{
    string mProfileName = "";
    UiKbKeyboard mUiKeyboard;
    /// <summary>
    /// Original scale of each save slot button, captured in Start and read by AnimateItems.
    /// </summary>
    Vector3[] mOrgScale = new Vector3[WiiManager.NUM_SLOTS];
    /// <summary>
    /// One-based slot number of the slot being loaded; AnimateItems treats -1 as 1.
    /// </summary>
    int mScaledButtonIndex = -1;
    UiItem mTxtProfileName;
    bool mScaleUp;
    SnChannel mProfileSoundChannel;
    public AudioClip _SndYesNo;
    public AudioClip _SndPopup;

    /// <summary>
    /// Static, so once found the character plane is shared by all instances and later lookups are
    /// skipped.
    /// </summary>
    public static GameObject mCharacterPlane;
    // Use this for initialization
    public override void Start()
    {
        base.Start();
        mUiKeyboard = FindObjectOfType(typeof(UiKbKeyboard)) as UiKbKeyboard;
        UiMainMenu.pInstance.GetReferences();

        // A screen other than NONE means the menu is being rebuilt after a game. This screen
        // disables itself and reopens either the main menu (after a pause-menu quit) or the
        // single- or multiplayer game mode screen, and returns before scales are recorded.
        if (UiGameMenu.pMenuScreen != MenuScreen.NONE)//Back from game mode
        {
            if (mCharacterPlane == null)
            {
                mCharacterPlane = GameObject.Find("PfCharacterPlane");
                mCharacterPlane.active = false;
            }
            SnChannel.StopPool("VO_Profile_Pool");

            PlayerManager.pIsSinglePlayer = (UiGameMenu.pMenuScreen == MenuScreen.GAMEMODE_SP);
            base.enabled = false;
            if (UiPauseMenu.pQuitToMainMenu)
            {
                UiPauseMenu.pQuitToMainMenu = false;
                UiMainMenu.pInstance.enabled = true;
                UiMainMenu.pInstance.Show(true);
            }
            else
            {
                UiMainMenu.pInstance.enabled = false;
                GameObject uiMode = GameObject.Find("PfUiGameMode");
                if (UiGameMenu.pMenuScreen == MenuScreen.GAMEMODE_MP)
                {
                    uiMode = GameObject.Find("PfUiGameModeMP");
                }
                UiInterface uiModeScreen = uiMode.GetComponent(typeof(UiInterface)) as UiInterface;
                uiModeScreen.enabled = true;
                uiModeScreen.Show(true);
            }
            return;
        }
        // mButtons exists here because OnEnable runs before Start.
        for (int i = 0; i <= mButtons.Length - 1; i++)
        {
            mOrgScale[i] = mButtons[i].GetScale();
        }
    }

    public override void Update()
    {
        base.Update();
        // Nothing on this screen reacts while a Wii error is flagged or the dialog is open.
        if (WiiManager.pIsError || UiGenericDB.pInstance.enabled)
            return;

        if (mCharacterPlane == null)
        {
            mCharacterPlane = GameObject.Find("PfCharacterPlane");
            mCharacterPlane.active = false;
        }

		if(mNoteRemote == null)
		{
			mNoteRemote = FindItem("AniMenuNoteRemote");
			mNoteClassic = FindItem("AniMenuNoteClassic");
		}
		
        bool minusPressed = WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicMinus, WiiButton.WiiButtonMinus, KeyCode.Minus);
        if (minusPressed && WiiManager.pLastSaveComplete)
        {
            // The focused slot, not the hovered one, decides which profile the minus button
            // deletes; while that slot is still scaling, the rest of Update is skipped.
            if (mItemIndex >= 0 && mItemIndex < mButtons.Length && mButtons[mItemIndex] != null)
            {
                if (mButtons[mItemIndex].pScaleTimer != 0)
                    return;
                mProfileName = mButtons[mItemIndex].GetName();
            };
            // GetSlotIndex writes PlayerData.pSlotIndex before CheckValidProfile reads it, so the
            // order of these tests matters; an empty slot never opens the dialog.
            if (PlayerManager.pInstance != null && ProfileDisplayData.pInstance != null &&
                GetSlotIndex() && CheckValidProfile() &&
                UiInterface.mClickProcessedFrame != Time.frameCount && DelayInput.HasTimeElapsed())
            {
                SetInteractive(false);
                ShowDeleteProfileDialog(true);
            }
        }

        if (UiGenericDB.pInstance != null && !UiGenericDB.pInstance.enabled &&
            WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicB, WiiButton.WiiButtonOne, WiiButton.WiiButtonB, KeyCode.B))
        {
            // B goes through ProcessClicked so the back item gets the same handling as a click.
            ProcessClicked(FindItem("BtnBack"));
        }

        CheckControllerType();
    }

    /// <summary>
    /// Shows or Hides the delete dialog
    /// </summary>
    /// <param name="isShow">to show or hide the dialog</param>
    public void ShowDeleteProfileDialog(bool isShow)
    {

        if (UiGenericDB.pInstance != null)
        {
            if (UiInterface.mClickProcessedFrame != Time.frameCount && DelayInput.HasTimeElapsed())
            {
                SnChannel.StopPool("VO_Profile_Pool");
                SoundManager.PlaySound(_SndPopup, "SFX_Pool");
                UiGenericDB.pInstance.pCurrentTabIndex = 8;
                // The two strings name OnYesClicked and OnNoClicked on this object, so renaming
                // those methods means changing them here.
                UiGenericDB.pInstance.ShowDeleteProfileDialog(isShow, base.gameObject, "OnYesClicked", "OnNoClicked", "Delete the profile?");
            }
        }
    }

    void AnimateItems()
    {
        
        WiiRemote aRemote = WiiInput.GetControllerState(0);
        // mScaledButtonIndex is one-based, so slot 1 maps to mButtons[0].
        mScaledButtonIndex = mScaledButtonIndex != -1 ? mScaledButtonIndex : 1;
        Vector3 currScale = mButtons[mScaledButtonIndex - 1].GetScale();
        
        if ((aRemote.GetButtonUp(WiiButton.WiiButtonLeft)) ||
            Input.GetKeyDown(KeyCode.Q))
        {
            // Animation only starts while the scaled button is no larger than slot 1's original
            // scale.
            if (currScale.x <= mOrgScale[0].x)
                UtUtilities.AnimateItemsLR(ItemMoveDirection.RIGHT_TO_LEFT, mButtons, 0.4f, 0.5f);
        }
        else if ((aRemote.GetButtonUp(WiiButton.WiiButtonRight)) ||
            Input.GetKeyDown(KeyCode.E))
        {
            if (currScale.x <= mOrgScale[0].x)
            {
                UtUtilities.AnimateItemsLR(ItemMoveDirection.LEFT_TO_RIGHT, mButtons, 0.4f, 0.5f);
                mItems.Sort(mItemComparer);
            }

        }

        // Once the first button's position timer reaches 0, the draw order is re-sorted.
        if (mButtons[0].pPosTimer == 0.0f)
        {
            mItems.Sort(mItemComparer);
        }
    }

    public override void OnEnable()
    {
        // Slot labels are filled before base.OnEnable starts the voice-over, and mButtons is
        // rebuilt on every enable.
        SetNames();
        base.SetDisabled(false);
        SetInteractive(true);

        mButtons = new UiItem[WiiManager.NUM_SLOTS];
        mButtons[0] = FindItem("SaveSlot1");
        mButtons[1] = FindItem("SaveSlot2");
        mButtons[2] = FindItem("SaveSlot3");
        base.OnEnable();

        if (mProfileSoundChannel == null)
        {
            GameObject go = GameObject.Find("VOProfileChannel");
            if (go != null)
            {
                mProfileSoundChannel = go.GetComponent(typeof(SnChannel)) as SnChannel;
            }
        }
        if (mTxtProfileName == null)
        {
            mTxtProfileName = FindItem("TxtProfileName");
        }
        DisplayName();
        if (mProfileSoundChannel != null)
        {
            mProfileSoundChannel.ResetQueueIndex();
        }
        SnChannel.PlayPool("VO_Profile_Pool");
    }

    void SetNames()
    {
        if(ProfileDisplayData.pInstance == null)
        {
            return;
        }
        
        // Slots are numbered from 1 in item names but from 0 in pDisplayNames.
        for (int i = 1; i <= WiiManager.NUM_SLOTS; i++)
        {
            UiItem item = FindItem("SaveSlot" + i);
            if (item != null)
            {
                item = item.FindChildItem("TxtPlayerName");
                if (item != null)
                {
                    string tempName = ProfileDisplayData.pInstance.pDisplayNames[i - 1];
                    // Only null clears the label; an empty name still shows the "Name: " prefix.
                    item.SetText(tempName == null ? "" : "Name: " + tempName);
                }
            }
            
        }
    }

    public override void ProcessHoverExit(UiItem inItem)
    {
        base.ProcessHoverExit(inItem);
        mProfileName = "";
    }

    public override void ProcessHoverEnter(UiItem inItem)
    {
        base.ProcessHoverEnter(inItem);
        // Remembered for GetSlotIndex; Update overwrites it with the focused slot's name when
        // minus is pressed.
        mProfileName = inItem.GetName();
    }


    bool CheckValidProfile()
    {
        if (ProfileDisplayData.pInstance != null)
        {
            string[] tempNames = ProfileDisplayData.pInstance.pDisplayNames;
            if (tempNames != null && PlayerData.pSlotIndex != -1)
            {
                // pSlotIndex is one-based, so slot 2 reads pDisplayNames[1]; a slot counts as
                // valid only with a non-empty name.
                if (tempNames[PlayerData.pSlotIndex - 1] != null)
                {
                    if (tempNames[PlayerData.pSlotIndex - 1].Length > 0)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Gets the slot index from the name of the hovered save slot item
    /// </summary>
    /// <returns></returns>
    bool GetSlotIndex()
    {
        string fixedString = "SaveSlot";
        bool result = false;
        // Case-insensitive prefix match: "SaveSlot3" leaves "3" and sets pSlotIndex to 3. A name
        // without the prefix leaves pSlotIndex unchanged, and a non-numeric rest sets it to 0 and
        // returns false.
        if (mProfileName.StartsWith(fixedString, System.StringComparison.CurrentCultureIgnoreCase))
        {
            string itemName = mProfileName.Substring(fixedString.Length);
            int val = 0;
            result = int.TryParse(itemName, out val);
            PlayerData.pSlotIndex = val;
        }
        return result;
    }

    public override void ProcessClicked(UiItem inItem)
    {
        base.ProcessClicked(inItem);

        if (inItem.pScaleTimer != 0)
            return;

        if (!DelayInput.HasTimeElapsed() || UiGenericDB.pInstance.enabled)
            return;

        string itemName = inItem.GetName();
        if (itemName.Contains("SaveSlot"))
        {
            // Only the last character is parsed, so slot numbers are single digits: "SaveSlot2"
            // loads slot 2.
            int saveSlot = int.Parse(itemName.Substring(itemName.Length - 1));
            LoadSlotInfo(saveSlot);
        }

    }

    /// <summary>
    /// when clicked, hides the load/delete buttons and shows the Enter name buttons
    /// </summary>
    /// <param name="item"></param>
    /// <param name="isDisable"></param>
    void DisableChildren(UiItem item, bool isDisable)
    {
        System.Collections.Generic.List<UiItem> tempChildernList = item.GetChildren();

        // Only the first and last children change: the first gets isDisable and the last its
        // opposite. With a single child the index is both, and the else branch gives it
        // !isDisable.
        for(int i = 0; i <= tempChildernList.Count - 1; i++)
        {
            if(i == 0 || i == tempChildernList.Count - 1)
            {
                if (i != tempChildernList.Count - 1)
                {
                    tempChildernList[i].SetVisibility(isDisable);
                }
                else
                {
                    tempChildernList[i].SetVisibility(!isDisable);
                }
            }
            
        }

    }

    IEnumerator WaitForLoad()
    {
        bool bFoundNull = false;
        // Polls every 0.15 s until the load finishes, while no Wii message (a bad file) is shown.
        while (!bFoundNull && WiiManager.pWiiMessage == WiiMessageType.None)
        {
            yield return new WaitForSeconds(.15f);
            
            if (WiiManager.pIsLoaded && WiiManager.pLastSaveComplete)
            {
                Show(false);
                enabled = false;
                UiMainMenu.pInstance.Show(true);
                UiMainMenu.pInstance.enabled = true;
                UiMainMenu.PlayAdvanceMenuSound(true);
                SetInteractive(true);
                bFoundNull = true;
            }
        }

        // The loop exits either after switching to the main menu or when a Wii message appears; in
        // the second case the screen stays non-interactive.
        if (WiiManager.pWiiMessage == WiiMessageType.None && !bFoundNull)
        {
            SetInteractive(true);
        }

    }

    IEnumerator WaitForSave()
    {
        // Waits for the save started by DeleteProfile, then refreshes the slot labels and the
        // centred name and re-enables the input that Update turned off before opening the dialog.
        while (!WiiManager.pLastSaveComplete)
        {
            yield return new WaitForSeconds(.01f);
        }

        SetNames();
        SetInteractive(true);
        DisplayName();
    }

    /// <summary>
    /// Loads the slot info. This method creates the save slot if it does not exist.
    /// </summary>
    /// <param name="slotIndex">Index of the slot.</param>
    void LoadSlotInfo(int slotIndex)
    {
        // Clicks are ignored while a save is still running.
        if (WiiManager.pLastSaveComplete == false)
        {
            return;
        }
        PlayerData.pSlotIndex = slotIndex;

        // A named slot is loaded, and WaitForLoad moves on to the main menu when it is done; an
        // empty slot disables this screen and hands input to the UiKbKeyboard found in Start.
        if (CheckValidProfile())
        {
            mScaledButtonIndex = slotIndex;
            WiiManager.LoadUserDataBySlot(slotIndex, true);

            SetInteractive(false);
            StartCoroutine(WaitForLoad());
        }
        else
        {
            SnChannel.StopPool("VO_Profile_Pool");
            mScaleUp = false;
            SetDisabled(true);
            enabled = false;
            mUiKeyboard.enabled = true;
            mUiKeyboard.Show(true);
        }
    }

    /// <summary>
    /// Called when [no clicked].
    /// </summary>
    void OnNoClicked()
    {
        ShowDeleteProfileDialog(false);
        UiGenericDB.pInstance.Close();
        SetInteractive(true);
        UiGenericDB.mIsDeleteProfile = false;
        // Starting a new input delay keeps the dialog press from also acting on the slot menu.
        DelayInput.RecordClickTime();
    }

    /// <summary>
    /// Called when [yes clicked].
    /// </summary>
    void OnYesClicked()
    {
        Debug.LogError("Comghds");
        SoundManager.PlaySound(_SndYesNo, "SFX_Pool");
        ShowDeleteProfileDialog(false);
        UiGenericDB.pInstance.Close();
        // Deletes the slot that GetSlotIndex stored when minus opened the dialog.
        DeleteProfile(PlayerData.pSlotIndex);
        UiGenericDB.mIsDeleteProfile = false;
        DelayInput.RecordClickTime();
    }

    /// <summary>
    /// Deletes the profile.
    /// </summary>
    /// <param name="slotIndex">Index of the slot.</param>
    void DeleteProfile(int slotIndex)
    {
        // Resets the profile data, blanks the slot's display name at pSlotIndex - 1, then saves
        // both files; WaitForSave refreshes the screen when the save completes.
        if (PlayerData.pProfileData != null)
        {
            PlayerData.pProfileData.ResetData();
        }
        if (ProfileDisplayData.pInstance != null)
        {
            ProfileDisplayData.pInstance.pDisplayNames[PlayerData.pSlotIndex - 1] = "";
        }
        WiiManager.ForcedSaveRecord3();
        WiiManager.SaveUserIconFile();
        StartCoroutine(WaitForSave());
    }

    public override void EndScaleTo(UiItem item)
    {
        if (item == null)
            return;
        // Scaling up a slot hides its first child and shows its last through DisableChildren.
        if (mScaleUp)
        {
            DisableChildren(mButtons[mScaledButtonIndex - 1], true);
        }
    }

    void DisplayName()
    {
        // Uses the zero-based focus index, so the centred slot's name is shown.
        string saveName = ProfileDisplayData.pInstance.pDisplayNames[mItemIndex];
        mTxtProfileName.SetText(saveName);
        mTxtProfileName.SetVisibility(true);
    }

    public override void EndMoveTo(UiItem item)
    {
        base.EndMoveTo(item);
        // The name reappears when a scroll finishes and is hidden while ScrollToNext runs.
        DisplayName();
    }

    protected override void ScrollToNext(ItemMoveDirection inDirection)
    {
        base.ScrollToNext(inDirection);
        mTxtProfileName.SetVisibility(false);
        mTxtProfileName.SetText("");
    }
}
