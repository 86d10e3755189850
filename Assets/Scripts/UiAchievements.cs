/*
 * Shows a sequence of unlock screens after a race (medal star, character statuette, unlocked kart,
 * unlocked character), then opens the end-game menu in Grand Prix or the result screen otherwise.
 * ShowScreen stores the medal and starts the state machine. ShowNextScreen runs the check for the
 * current state. A check that finds something fills the text and background and enables the
 * component to wait. Otherwise the state moves on and ShowNextScreen calls itself. Update advances
 * on an A press. The kart and character must be set through the setters before ShowScreen.
 */
using UnityEngine;

public class UiAchievements : UiInterface
{
    UiItem mTxtCongratulations = null;
    UiItem mTxtText = null;
    UiItem mBkgUnlockedKarts = null;
    UiItem mBkgUnlockedCharacters = null;
    UiItem mBkgUnlockedStarAndStatuette = null;
    Characters mUnlockedCharacter = Characters.END;
    KartType mUnlockedKart = KartType.END;
    Medal mMedalAwarded = Medal.NONE;
    /// <summary>
    /// Holds the A-button prompt for the remote (index 0) and for the classic controller (index 1).
    /// Update passes both to WiiInputControl.ShowCorrectItem every frame.
    /// </summary>
    UiItem[] mAButtons = new UiItem[2];

    /// <summary>
    /// Member order matters because Update moves on by casting the state to int and adding one.
    /// STAR_UNLOCKED is followed by STATUETTE_UNLOCKED, then KART_UNLOCKED, CHARACTER_UNLOCKED and
    /// END.
    /// </summary>
    enum State
    {
        NONE,
        STAR_UNLOCKED,
        STATUETTE_UNLOCKED,
        KART_UNLOCKED,
        CHARACTER_UNLOCKED,
        END
    }
    State mState;
    /// <summary>
    /// KartType.END means there is no kart to announce, and HasUnlockedKart resets the value to END
    /// after showing it.
    /// </summary>
    public KartType pUnlockedKart
    {
        set { mUnlockedKart = value; }
    }

    /// <summary>
    /// Same convention as pUnlockedKart, with Characters.END meaning there is nothing to announce.
    /// </summary>
    public Characters pUnlockedCharacter
    {
        set { mUnlockedCharacter = value; }
    }

    public override void Start()
    {
        base.Start();
        GetReferences();
    }
    /// <summary>
    /// Finds the prompts, text items and three backgrounds by name and starts each background
    /// hidden. The lookup is skipped once TxtCongratulations has been found, and a missing item is
    /// only logged.
    /// </summary>
    void GetReferences()
    {
        if(mTxtCongratulations == null)
        {
            mAButtons[0] = FindItem("BtnRemoteA");
            mAButtons[1] = FindItem("BtnClassicA");

            mTxtCongratulations = FindItem("TxtCongratulations");
            if (mTxtCongratulations == null)
            {
                Debug.LogError("Could not find TxtCongratulations.");
            }
            mTxtText = FindItem("TxtText");
            if (mTxtText == null)
            {
                Debug.LogError("Could not find mTxtText.");
            }
            mBkgUnlockedKarts = FindItem("BkgUnlockedKarts");
            if (mBkgUnlockedKarts == null)
            {
                Debug.LogError("Could not find BkgUnlockedKarts.");
            }
            else
            {
                mBkgUnlockedKarts.SetVisibility(false);
            }
            mBkgUnlockedCharacters = FindItem("BkgUnlockedCharacters");
            if (mBkgUnlockedCharacters == null)
            {
                Debug.LogError("Could not find BkgUnlockedCharacters.");
            }
            else
            {
                mBkgUnlockedCharacters.SetVisibility(false);
            }
            mBkgUnlockedStarAndStatuette = FindItem("BkgUnlockedStarAndStatuette");
            if(mBkgUnlockedStarAndStatuette == null)
            {
                Debug.LogError("Could not find BkgUnlockedStarAndStatuette.");
            }
            else
            {
                mBkgUnlockedStarAndStatuette.SetVisibility(false);
            }
        }
    }
    public void ShowScreen(Medal mdl)
    {
        // ShowScreen can run before Start, so the references are fetched here if they are still
        // missing.
        if (mTxtText == null)
        {
            GetReferences();
        }
        // Medal.NONE means no medal was awarded, so the whole sequence is skipped and only the
        // closing screen is reached.
        mState = State.STAR_UNLOCKED;
        mMedalAwarded = mdl;

        // If it is warm up medal, then not to show award screen
        if (mMedalAwarded == Medal.NONE) 
        {
            mState = State.NONE;
        }

        ShowNextScreen();
        DelayInput.RecordClickTime();
    }
    /// <summary>
    /// A state whose check finds something sets enabled and stays until an A press. A state with
    /// nothing to show advances and recurses, so at most four nested calls reach the closing
    /// branch. The four unlock states only apply in single player; otherwise every state falls
    /// straight to the closing branch.
    /// </summary>
    void ShowNextScreen()
    {
        // Hide all the objects first
        mBkgUnlockedStarAndStatuette.SetVisibility(false);
        mBkgUnlockedKarts.SetVisibility(false);
        mBkgUnlockedCharacters.SetVisibility(false);

        // show star if it should
        if( PlayerManager.pIsSinglePlayer &&
            (mState == State.STAR_UNLOCKED) )
        {
            if(HasUnlockedStar())
            {
                // With enabled set, Update's check passes, so the next A press leaves this screen.
                enabled = true;
            }
            else
            {
                mBkgUnlockedStarAndStatuette.SetVisibility(false);
                mState = State.STATUETTE_UNLOCKED;
                ShowNextScreen();
            }
        }
        else // show statuette if it should
        if (PlayerManager.pIsSinglePlayer &&
            (mState == State.STATUETTE_UNLOCKED))
        {
            if( HasUnlockedStatuette())
            {
                enabled = true;
            }
            else
            {
                mBkgUnlockedStarAndStatuette.SetVisibility(false);
                mState = State.KART_UNLOCKED;
                ShowNextScreen();
            }
        }
        else // show kart if it should
        if (PlayerManager.pIsSinglePlayer &&
            (mState == State.KART_UNLOCKED))
        {
            if (HasUnlockedKart())
            {
                enabled = true;
            }
            else
            {
                mBkgUnlockedKarts.SetVisibility(false);
                mState = State.CHARACTER_UNLOCKED;
                ShowNextScreen();
            }
        }
        else // show character if it should
        if (PlayerManager.pIsSinglePlayer &&
            (mState == State.CHARACTER_UNLOCKED))
        {
            if (HasUnlockedCharacter())
            {
                enabled = true;
            }
            else
            {
                mBkgUnlockedCharacters.SetVisibility(false);
                mState = State.NONE;
                ShowNextScreen();
            }
        }
        else
        {
            // Grand Prix ends on the end-game menu; other modes go through ShowResultsScreen,
            // which only opens the result screen outside GP.
            if (GameManager.pGameMode == GameModes.GRAND_PRIX)
            {
                // Clearing enabled makes Update's check fail, so later A presses no longer advance
                // the state.
                enabled = false;
                WiiCursorManager.pShowCursor = true;
                GameManager.pInstance.ShowEndGameUi();
            }
            else
            {
                ShowResultsScreen();
            }
        }
    }
    /// <summary>
    /// Closes this screen and opens the UiResultScreen component on the game UI object. In Grand
    /// Prix it shows the end-game menu instead, matching the closing branch of ShowNextScreen.
    /// </summary>
    void ShowResultsScreen()
    {
        enabled = false;
        if (GameManager.pGameMode != GameModes.GRAND_PRIX)
        {
            UiResultScreen ui = (UiResultScreen)GameManager.pUiGameInstanceObject.GetComponent(typeof(UiResultScreen));
            ui.enabled = true;
            ui.ShowScreen();
        }
        else
        {
            WiiCursorManager.pShowCursor = true;
            GameManager.pInstance.ShowEndGameUi();
        }
    }
    /// <summary>
    /// The medal count comes back from AchievementInfo through the ref argument and goes into the
    /// message. Only BRONZE, SILVER and GOLD pick a star image; any other medal sets the text but
    /// leaves the background hidden.
    /// </summary>
    bool HasUnlockedStar()
    {
        int revisedCount = 0;

        if (AchievementInfo.pInstance.HasAchievedStar(mMedalAwarded, ref revisedCount, true))
        {
            string medalname = GameManager.GetMedalName(mMedalAwarded);

            Debug.LogError("Medal : " + medalname + " Count : " + revisedCount + "...." + Time.frameCount);
            mTxtText.SetText("You have won the " + medalname + " star for winning " + revisedCount + " " + medalname + " medals.");

            if (mMedalAwarded == Medal.BRONZE)
            {
                ShowStatuette(UiCareerAchievements.Achievements.BRONZE_STAR);
            }
            else if (mMedalAwarded == Medal.SILVER)
            {
                ShowStatuette(UiCareerAchievements.Achievements.SILVER_STAR);
            }
            else if (mMedalAwarded == Medal.GOLD)
            {
                ShowStatuette(UiCareerAchievements.Achievements.GOLD_STAR);
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks only player 0's character, and returns false when there is no player 0 so the
    /// sequence moves on. Six characters have a statuette image; any other character gets the text
    /// only.
    /// </summary>
    bool HasUnlockedStatuette()
    {
        int revisedCount = 0;
        PhysCar driver = LevelManager.pPlayers[0];

        if( driver == null )
        {
            return false;
        }

        if (AchievementInfo.pInstance.HasAchievedStatuette(driver.pCharacter, ref revisedCount, true))
        {
            Debug.LogError("Character : " + driver.pCharacter + " Count : " + revisedCount +"...."+Time.frameCount);
            
            string charname = GameManager.GetCharacterName(driver.pCharacter);
            mTxtText.SetText("You have been awarded with the " + charname + " statuette for winning " + revisedCount + " races with " + charname);

            if (driver.pCharacter == Characters.FRANKIE)
            {
                ShowStatuette(UiCareerAchievements.Achievements.FRANKIE_STATUETTE);
            }
            else if (driver.pCharacter == Characters.KISHA)
            {
                ShowStatuette(UiCareerAchievements.Achievements.KISHA_STATUETTE);
            }
            else if (driver.pCharacter == Characters.CJ)
            {
                ShowStatuette(UiCareerAchievements.Achievements.CJ_STATUETTE);
            }
            else if (driver.pCharacter == Characters.ELEANOR)
            {
                ShowStatuette(UiCareerAchievements.Achievements.ELEANOR_STATUETTE);
            }
            else if (driver.pCharacter == Characters.HOPS)
            {
                ShowStatuette(UiCareerAchievements.Achievements.HOPS_STATUETTE);
            }
            else if (driver.pCharacter == Characters.PIERRE)
            {
                ShowStatuette(UiCareerAchievements.Achievements.PIERRE_STATUETTE);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// The text uses the enum name with underscores turned into spaces, so a member named A_B reads
    /// "A B". All children of the kart background are hidden, then the child at the kart's fixed
    /// index (0 to 4) is shown. The child order in the scene must therefore match these cases.
    /// </summary>
    bool HasUnlockedKart()
    {
        if (mUnlockedKart != KartType.END)
        {
            string kartName = mUnlockedKart.ToString();
            kartName = kartName.Replace("_", " ");
            mTxtText.SetText("You have unlocked " + kartName);
            
            GameUtilities.SetChildrenVisibility(mBkgUnlockedKarts, false);
            mBkgUnlockedKarts.SetVisibility(true);
            if (mUnlockedKart == KartType.P9000)
            {
                mBkgUnlockedKarts.FindChildItemAt(0).SetVisibility(true);
            }
            else if (mUnlockedKart == KartType.ELIMINATOR)
            {
                mBkgUnlockedKarts.FindChildItemAt(1).SetVisibility(true);
            }
            else if (mUnlockedKart == KartType.DT500)
            {
                mBkgUnlockedKarts.FindChildItemAt(2).SetVisibility(true);
            }
            else if (mUnlockedKart == KartType.TOMAHAWK)
            {
                mBkgUnlockedKarts.FindChildItemAt(3).SetVisibility(true);
            }
            else if (mUnlockedKart == KartType.TM1000)
            {
                mBkgUnlockedKarts.FindChildItemAt(4).SetVisibility(true);
            }
            if (UnlockInfo.pInstance != null)
            {
                UnlockInfo.pInstance.PlayVO();
            }
            // Cleared so later calls return false until the setter is used again.
            mUnlockedKart = KartType.END;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Works like HasUnlockedKart, with child indices 0 to 4 mapped to ELEANOR, HOPS, PIERRE, CJ
    /// and FRANKIE in that order.
    /// </summary>
    bool HasUnlockedCharacter()
    {
        if(mUnlockedCharacter != Characters.END)
        {
            string charName = mUnlockedCharacter.ToString();
            charName = charName.Replace("_"," ");
            mTxtText.SetText("You have unlocked " + charName);
            
            GameUtilities.SetChildrenVisibility(mBkgUnlockedCharacters, false);
            mBkgUnlockedCharacters.SetVisibility(true); 
            
            if (mUnlockedCharacter == Characters.ELEANOR)
            {
                mBkgUnlockedCharacters.FindChildItemAt(0).SetVisibility(true);
            }
            else if (mUnlockedCharacter == Characters.HOPS)
            {
                mBkgUnlockedCharacters.FindChildItemAt(1).SetVisibility(true);
            }
            else if (mUnlockedCharacter == Characters.PIERRE)
            {
                mBkgUnlockedCharacters.FindChildItemAt(2).SetVisibility(true);
            }
            else if (mUnlockedCharacter == Characters.CJ)
            {
                mBkgUnlockedCharacters.FindChildItemAt(3).SetVisibility(true);
            }
            else if (mUnlockedCharacter == Characters.FRANKIE)
            {
                mBkgUnlockedCharacters.FindChildItemAt(4).SetVisibility(true);
            }
            if (UnlockInfo.pInstance != null)
            {
                UnlockInfo.pInstance.PlayVO();
            }
            mUnlockedCharacter = Characters.END;
            return true;
        }
        return false;
    }
    public override void Update()
    {
        WiiInputControl.ShowCorrectItem(0, mAButtons[0], mAButtons[1]);

        // An A press on controller 0 (classic A, remote A or keyboard A) is read only while
        // enabled and while UiGenericDB.pIsClickOk allows it.
        if (enabled && UiGenericDB.pIsClickOk)
        {
            if (WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicButtonA, WiiButton.WiiButtonA, KeyCode.A))
            {
                // Advancing from CHARACTER_UNLOCKED gives END, which no state branch of
                // ShowNextScreen matches, so the closing branch runs.
                int val = (int)mState;
                val++;
                mState = (State)val;
                ShowNextScreen();
            }
        }
    }
    /// <summary>
    /// Hides every child of the star and statuette background, then shows the child whose index
    /// equals the achievement's value. Child order must follow UiCareerAchievements.Achievements,
    /// and a missing child up to END is logged. The unlock voice-over plays if UnlockInfo exists.
    /// </summary>
    void ShowStatuette(UiCareerAchievements.Achievements achvmnt)
    {
        GameUtilities.SetChildrenVisibility(mBkgUnlockedStarAndStatuette, false);
        mBkgUnlockedStarAndStatuette.SetVisibility(true);

        for (int i = 0; i < (int)UiCareerAchievements.Achievements.END; i++)
        {
            UiItem item = mBkgUnlockedStarAndStatuette.FindChildItemAt(i + 0);
            if (item != null)
            {
                if (i == (int)achvmnt)
                {
                    item.SetVisibility(true);
                }
            }
            else
            {
                Debug.LogError("No child found at : " + (i + 0));
            }
        }
        if (UnlockInfo.pInstance != null)
        {
            UnlockInfo.pInstance.PlayVO();
        }
    }
}
