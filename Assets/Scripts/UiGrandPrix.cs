using System;
using UnityEngine;

/// <summary>
/// Serializable so the course list of each cup can be set in the inspector.
/// </summary>
[Serializable()]
public class GrandPrix
{
    /// <summary>
    /// Theme of this course
    /// </summary>
    public Themes _Theme;

    /// <summary>
    /// Track ID of this course
    /// </summary>
    public int _TrackId = 1;

    public GrandPrix(Themes inTheme, int inTrackID)
    {
        _Theme = inTheme;
        _TrackId = inTrackID;
    }
}

[Serializable()]
public class GrandPrixCupInfo
{
    /// <summary>
    /// List of four courses in this cup
    /// </summary>
    public GrandPrix[] _GrandPrixInfo;

    /// <summary>
    /// Type of this cup
    /// </summary>
    public GrandPrixCup _Cup;
}

/// <summary>
/// Cup selection screen: picking a cup stores its four courses in persistent slots and loads the
/// racing level.
/// </summary>
public class UiGrandPrix : UiScrollButtons
{
    #region Public Fields
    /// <summary>
    /// Courses of every cup
    /// </summary>
    public GrandPrixCupInfo[] _GrandPrixCup;
    #endregion

    #region Private Fields
    /// <summary>
    /// Screen to return to when going back
    /// </summary>
    private UiInterface mPreviousScreen;

    /// <summary>
    /// Grand prix name text
    /// </summary>
    private UiItem mTxtGPName;

    /// <summary>
    /// Index of the item whose best result is shown
    /// </summary>
    private int mCurrentIndex;
    #endregion

    #region Public Static Fields
    /// <summary>
    /// Holds grand prix theme data
    /// </summary>
    public static PersistInt[] mGrandPrixTheme = new PersistInt[4]
    { 
        new PersistInt("Fu_Theme_01", - 1), 
        new PersistInt("Fu_Theme_02", - 1), 
        new PersistInt("Fu_Theme_03", - 1), 
        new PersistInt("Fu_Theme_04", - 1) 
    };

    /// <summary>
    /// Holds grand prix track ID data
    /// </summary>
    public static PersistInt[] mGrandPrixTrackId = new PersistInt[4]
    { 
        new PersistInt("Fu_Track_01", - 1), 
        new PersistInt("Fu_Track_02", - 1), 
        new PersistInt("Fu_Track_03", - 1), 
        new PersistInt("Fu_Track_04", - 1) 
    };

    /// <summary>    
    /// Currently selected course of the grand prix
    /// </summary>
    private static PersistInt mGrandPrixIdx = new PersistInt("Fu_mGrandPrixIdx", -1);

    /// <summary>
    /// CupType for the current grand prix
    /// </summary>
    public static PersistInt mSelectedCupTypeIdx = new PersistInt("Fu_CupType", -1);
    #endregion

    /// <summary>
    /// Index into the persistent track and theme arrays for the course being raced; Start sets it
    /// to 0.
    /// </summary>
    public static int pGrandPrixIdx
    {
        get
        {
            return mGrandPrixIdx.pValue;
        }

        set
        {
            mGrandPrixIdx.pValue = value;
        }
    }

    #region Public Methods
    /// <summary>
    /// Initialiizes the grand prix idx
    /// </summary>
    public override void Start()
    {
        base.Start();
        pGrandPrixIdx = 0;
    }

    /// <summary>
    /// Respond to button presses.
    /// </summary>
    /// <param name="inItem">UiItem that was pressed</param>
    public override void ProcessClicked(UiItem inItem)
    {
        string buttonClicked = inItem.GetName();

        if (mIsError && buttonClicked != "BtnBack")
        {
            return;
        }

        // Move to next screen if player selects any cup
        if (string.Compare(buttonClicked, "BtnOkay", true) == 0)
        {
            // -1 means no cup chosen yet, so okay does nothing until a cup button has been
            // clicked.
            if (mSelectedCupTypeIdx.pValue != -1)
            {
                MoveToNextScreen();
            }
        }
        // Return to previous screen is player selects the back button
        else if (string.Compare(buttonClicked, "BtnBack", true) == 0)
        {
            MoveToPreviousScreen();
        }
        // The player selectes any button handle it here
        else
        {
            // A cup button's name must match a GrandPrixCup enum name, ignoring case; a button
            // with no matching name leaves the previous choice in place.
            foreach (string cupName in Enum.GetNames(typeof(GrandPrixCup)))
            {
                if (string.Compare(buttonClicked, cupName, true) == 0)
                {
                    mSelectedCupTypeIdx.pValue = (int)Enum.Parse(typeof(GrandPrixCup), cupName);
                    break;
                }
            }

            // If an earlier cup is still stored, a click on an unmatched button still starts a
            // race with that cup.
            if (mSelectedCupTypeIdx.pValue != -1)
            {
                MoveToNextScreen();
            }
        }
    }

    /// <summary>
    /// Gets the info of the cup type selected
    /// </summary>
    /// <param name="inCupType">Type of cup selected</param>
    public GrandPrixCupInfo GetGrandPrixCup(GrandPrixCup inCupType)
    {
        GrandPrixCupInfo tempGrandPrix = null;

        // Returns the first entry whose _Cup matches, or null if no entry does.
        for (int index = 0; index < _GrandPrixCup.Length; ++index)
        {
            if (inCupType == _GrandPrixCup[index]._Cup)
            {
                tempGrandPrix = _GrandPrixCup[index];
                break;
            }
        }

        return (tempGrandPrix);
    }

    /// <summary>
    /// Shows the cup results
    /// </summary>
    private void ShowBestResult()
    {
        UiItem inPlaceText = FindItem("TxtBestResult");
        if (inPlaceText != null && PlayerData.pProfileData != null)
        {
            Medal inMedalPlace = PlayerData.pProfileData.GetMedalOnBestPosition(GameManager.pSelectedTheme, GameManager.pGameMode, mItemIndex);
            // Only the child that matches the medal is shown and the others are hidden; for
            // example, SILVER shows child 1 and hides 0, 2 and 3.
            for (int index = 0; index < 4; index++)
            {
                if (inMedalPlace == Medal.GOLD && index == 0)
                {
                    inPlaceText.FindChildItemAt(0).SetVisibility(true);
                }
                else if (inMedalPlace == Medal.SILVER && index == 1)
                {
                    inPlaceText.FindChildItemAt(1).SetVisibility(true);
                }
                else if (inMedalPlace == Medal.BRONZE && index == 2)
                {
                    inPlaceText.FindChildItemAt(2).SetVisibility(true);
                }
                else
                {
                    inPlaceText.FindChildItemAt(index).SetVisibility(false);
                }
            }

            // NONE is handled after the loop because the loop's else branch has already hidden
            // child 3.
            if (inMedalPlace == Medal.NONE)
            {
                inPlaceText.FindChildItemAt(3).SetVisibility(true);
            }
        }
    }

    /// <summary>
    /// Updates the best result as the selection is being moved
    /// </summary>
    public override void EndMoveTo(UiItem item)
    {
        base.EndMoveTo(item);

        // The best result is refreshed only when the highlighted item changes, not on every move.
        if (mCurrentIndex != mItemIndex)
        {
            mCurrentIndex = mItemIndex;
            ShowBestResult();
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Stores the courses of the selected cup and loads the racing level
    /// </summary>
    private void MoveToNextScreen()
    {
        GrandPrixCupInfo inGPCup = GetGrandPrixCup((GrandPrixCup)mSelectedCupTypeIdx.pValue);
        // Copies at most four courses, because the persistent arrays hold four slots; course i
        // goes to slot i.
        for (int inIndex = 0; inIndex < inGPCup._GrandPrixInfo.Length; ++inIndex)
        {
            GrandPrix inGrandPrixData = inGPCup._GrandPrixInfo[inIndex];
            mGrandPrixTrackId[inIndex].pValue = inGrandPrixData._TrackId;
            mGrandPrixTheme[inIndex].pValue = (int)inGrandPrixData._Theme;
        }

        // Starts at course pGrandPrixIdx, which Start sets to 0.
        SetGrandPrixLevel();

        Show(false);
        enabled = false;
        // The menu camera is turned off before loading "Racing".
        Camera.mainCamera.enabled = false;
        RsResourceManager.LoadLevel("Racing");
    }

    /// <summary>
    /// Returns to the previous screen
    /// </summary>
    private void MoveToPreviousScreen()
    {
        if (mIsError == true)
        {
            UiMainMenu.pInstance.pUiNumberOfPlayers.Show(true);
            UiMainMenu.pInstance.pUiNumberOfPlayers.enabled = true;
        }
        else
        {
            // mPreviousScreen is set only by SetScreen, so this screen must be opened through
            // SetScreen.
            mPreviousScreen.Show(true);
            mPreviousScreen.enabled = true;
        }

        Show(false);
        enabled = false;

        UiMainMenu.PlayAdvanceMenuSound(false);
    }

    /// <summary>
    /// Shows this screen in place of the previous one.
    /// </summary>
    /// <param name="inPreviousScreen">Screen to return to when going back</param>
    public void SetScreen(UiInterface inPreviousScreen)
    {
        mPreviousScreen = inPreviousScreen;
        mPreviousScreen.Show(false);
        mPreviousScreen.enabled = false;

        Show(true);
        enabled = true;
    }

    /// <summary>
    /// Assigns session grand prix info to game manager level settings
    /// </summary>
    public static void SetGrandPrixLevel()
    {
        // The stored theme int is cast back to Themes; the slots hold -1 until a cup has been
        // chosen.
        GameManager.pSelectedTheme = (Themes)mGrandPrixTheme[pGrandPrixIdx].pValue;
        GameManager.pTrackId = mGrandPrixTrackId[pGrandPrixIdx].pValue;
    }

    public override void Update()
    {
        base.Update();

        CheckControllerError();
        CheckControllerType();

        if (mIsError && WiiInputControl.WiiCheckForButtonDown(
            0, WiiButton.ClassicMinus | WiiButton.PlusClassic | WiiButton.ClassicB | WiiButton.ClassicUp | WiiButton.ClassicDown | WiiButton.ClassicLeft | WiiButton.ClassicRight,
            WiiButton.Minus | WiiButton.Plus | WiiButton.One | WiiButton.Two | WiiButton.B | WiiButton.Up | WiiButton.Down | WiiButton.Left | WiiButton.Right,
            WiiButton.Minus | WiiButton.Up | WiiButton.Left,
            KeyCode.B))
        {
            ProcessClicked(FindItem(ButtonConfig.BTN_BACK));
        }
    }

    public override void OnEnable()
    {
        // Shown before the base enable, so the result matches the item highlighted at that moment.
        ShowBestResult();

        if (mButtons == null)
        {
            // Six cups; this order is the scroll order, and mItemIndex follows it.
            mButtons = new UiItem[6];
            mButtons[0] = FindItem("Bronze");
            mButtons[1] = FindItem("Silver");
            mButtons[2] = FindItem("Gold");
            mButtons[3] = FindItem("Platinum");
            mButtons[4] = FindItem("Supreme");
            mButtons[5] = FindItem("Ultimate");
        }

        if (mNoteRemote == null)
        {
            mNoteRemote = FindItem("AniMenuNoteRemote");
            mNoteClassic = FindItem("AniMenuNoteClassic");
        }

        if (mTxtGPName == null)
        {
            mTxtGPName = FindItem("TxtGPName");
        }

        base.OnEnable();
    }
    #endregion
}
