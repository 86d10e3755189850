/*
 * Track-selection screen with three track buttons on a scrolling menu. OnEnable finds the buttons
 * once and picks an animation index from the selected theme. After the base setup runs, it
 * animates the focused button and shows that track's best medal. Scrolling re-runs the animation,
 * and finishing a move refreshes the medal only when the focused index changed. Clicking a track
 * stores its id in GameManager.pTrackId and loads the Racing level. Back returns to the world map,
 * or to the player-count screen when a controller error is flagged.
 */
using System;
using UnityEngine;

/// <summary>
/// Implements track selection functionality.
/// </summary>
public class UiTrackSelection : UiScrollButtons
{
    /// <summary>
    /// Tracks which index's medal is currently shown, so EndMoveTo refreshes it only after a real
    /// change.
    /// </summary>
    int mCurrentIndex = 0;
    /// <summary>
    /// Stays at -100 if the selected theme is none of the four handled in SetAnimIndex.
    /// </summary>
    int mCurrentAnimIdx = -100;

    public override void Start()
    {
        base.Start();
    }

    public override void OnEnable()
    {
        if (mButtons == null)
        {
            //
            // Aquire buttons
            //
            mButtons = new UiItem[3];

            mButtons[0] = FindItem("BtnTrack1");
            mButtons[1] = FindItem("BtnTrack2");
            mButtons[2] = FindItem("BtnTrack3");

        }

        if (mNoteRemote == null)
        {
            mNoteRemote = FindItem("AniMenuNoteRemote");
            mNoteClassic = FindItem("AniMenuNoteClassic");
        }

        // Must run before AnimateTrack so the buttons play the clip for the current theme.
        SetAnimIndex();

        base.OnEnable();

        AnimateTrack();

        ShowBestResult();

        mCurrentIndex = mItemIndex;
    }

    void ShowBestResult()
    {
        //Show Best Medal Result. 
        UiItem bestResult = FindItem("TxtBestResult");
        if (bestResult != null && PlayerData.pProfileData != null)
        {
            // The medal is looked up for the focused track index together with the selected theme
            // and game mode.
            Medal bestMedal = PlayerData.pProfileData.GetMedalOnBestPosition(GameManager.pSelectedTheme, GameManager.pGameMode, mItemIndex);
            // Children 0 to 2 match GOLD, SILVER and BRONZE, and child 3 matches NONE. For SILVER,
            // child 1 is shown and children 0, 2 and 3 are hidden; child 3 is always hidden here
            // and only re-shown below.
            for (int i = 0; i < 4; i++)
            {
                if (bestMedal == Medal.GOLD && i == 0)
                {
                    bestResult.FindChildItemAt(0).SetVisibility(true);
                }
                else if (bestMedal == Medal.SILVER && i == 1)
                {
                    bestResult.FindChildItemAt(1).SetVisibility(true);
                }
                else if (bestMedal == Medal.BRONZE && i == 2)
                {
                    bestResult.FindChildItemAt(2).SetVisibility(true);
                }
                else
                {
                    bestResult.FindChildItemAt(i).SetVisibility(false);
                }
            }
            if (bestMedal == Medal.NONE)
            {
                bestResult.FindChildItemAt(3).SetVisibility(true);
            }
        }
    }

    public override void Update()
    {
        base.Update();
        CheckControllerError();
        CheckControllerType();

        // While an error is flagged, Classic A, Remote minus or keyboard B acts as the Back
        // button.
        if (mIsError == true)
        {
            if (WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicA, WiiButton.RemoteButtonMinus, KeyCode.B))
                ProcessClicked(FindItem("BtnBack"));
        }
    }

    public override void EndMoveTo(UiItem item)
    {
        base.EndMoveTo(item);

        if (mCurrentIndex != mItemIndex)
        {
            mCurrentIndex = mItemIndex;
            ShowBestResult();
        }
    }

    public override void ProcessClicked(UiItem inItem)
    {
        // Clicks that arrive while the menu is still sliding are dropped.
        if (IsSliding())
        {
            return;
        }

        base.ProcessClicked(inItem);

        string name = inItem.GetName();
        // During a controller error, every click except Back is ignored.
        if (mIsError == true && name != "BtnBack")
            return;
        // Okay re-enters this method with the focused track button, which then takes the Track
        // branch below.
        if (name == "BtnOkay")
			ProcessClicked(mButtons[mItemIndex]);
        else if (name == "BtnBack")
        {
            this.enabled = false;
            Show(false);
            if (mIsError == true)
            {
                UiMainMenu.pInstance.pUiNumberOfPlayers.Show(true);
                UiMainMenu.pInstance.pUiNumberOfPlayers.enabled = true;
            }
            else
            {
                UiMainMenu.pInstance.pUiWorldMap.Show(true);
                UiMainMenu.pInstance.pUiWorldMap.enabled = true;
            }
            UiMainMenu.PlayAdvanceMenuSound(false);
        }

        // Track chosen, start countdown
        if (name.Contains("Track"))
        {
            // The id is the last character of the button name, so BtnTrack3 gives 3; only
            // single-digit ids parse this way.
            string strtrackId = name.Substring(name.Length - 1);
            GameManager.pTrackId = int.Parse(strtrackId);
            
			MoveToNextScreen();
        }

    }

    private void MoveToNextScreen()
    {
        Show(false);
        this.enabled = false;
        Camera.main.enabled = false;
        RsResourceManager.LoadLevel("Racing");
    }

    private void AnimateTrack()
    {
        UiAnim2D anim2d = null;

        // The focused button plays the theme clip; every other button starts the same clip and
        // stops it at once.
        for (int i = 0; i < mButtons.Length; i++)
        {
            if (i == mItemIndex)
            {
                anim2d = (UiAnim2D)mButtons[mItemIndex].FindChildItemAt(0);
                anim2d.Play(mCurrentAnimIdx, -1, 1f);
            }
            else if (i != mItemIndex)
            {
                anim2d = (UiAnim2D)mButtons[i].FindChildItemAt(0);
                anim2d.Play(mCurrentAnimIdx, -1, 1f);
                anim2d.Stop();
            }
        }
    }


    protected override void ScrollToNext(ItemMoveDirection inDirection)
    {
        base.ScrollToNext(inDirection);
        AnimateTrack();
    }

    void SetAnimIndex()
    {
        if (GameManager.pSelectedTheme == Themes.SNOWYPEAK)
        {
            mCurrentAnimIdx = 0;
        }
        else if (GameManager.pSelectedTheme == Themes.DESERT)
        {
            mCurrentAnimIdx = 1;
        }
        else if (GameManager.pSelectedTheme == Themes.PREHISTORIC)
        {
            mCurrentAnimIdx = 2;
        }
        else if (GameManager.pSelectedTheme == Themes.SCUBA)
        {
            mCurrentAnimIdx = 3;
        }
    }
}
