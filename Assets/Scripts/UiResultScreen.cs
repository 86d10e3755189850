/*
 * Builds and runs the end-of-race results table. OnEnable finds the medal bars, column headers and
 * A-button icons, and the first time only it clones the header row into six table rows. ShowScreen
 * sets the page to current points, fills the rows through ArrangeScoreBoard and starts a coroutine
 * that reveals the rows one by one. Update waits for A after the input delay. In a grand prix past
 * stage 1 it first switches once to the accumulated totals. It then hides the rows and hands off
 * either to the end-game UI or, after the last stage's totals, to UiScores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script is to manage the results' screen UI.
/// It ranks the race players and displays the points etc
/// And if in a Grand prix, it displays the result of the current grand prix in stage and the accumulated grand prix results also
/// </summary>
public class UiResultScreen : UiInterface
{
    /// <summary>
    /// Heading text item, found in ShowScreen rather than in OnEnable.
    /// </summary>
    UiItem              mTxtHeader = null;
    /// <summary>
    /// Column headers 4 and 5 are children 3 and 4 of the title bar; each mode hides or retitles
    /// them.
    /// </summary>
    UiItem              mHdrTxtColumn4 = null;
    UiItem              mHdrTxtColumn5 = null;
    /// <summary>
    /// Six cloned rows; row i shows the car ranked i + 1 after sorting.
    /// </summary>
    UiItem[]            mUiItems = null;
    /// <summary>
    /// Keeps the rows from being cloned again when the component is disabled and enabled again.
    /// </summary>
    bool                mItemsDuplicated = false;

    /// <summary>
    /// Each medal bar has two children, which HideMedalBars shows or hides as a pair.
    /// </summary>
    UiItem              mBkgGoldBar;
    UiItem              mBkgSilverBar;
    UiItem              mBkgBronzeBar;

    /// <summary>
    /// Remote and classic A-button icons; Update shows the one that matches controller 0.
    /// </summary>
    UiItem[]            mAButtons = new UiItem[2];

    /// <summary>
    /// Selects which page ArrangeScoreBoard and HideMedalBars build; set to NONE once the screen is
    /// dismissed.
    /// </summary>
    ResultScreen     mResultScreen;

    /// <summary>
    /// The level manager's own list, not a copy, so sorting it here also reorders the level's car
    /// list.
    /// </summary>
    List<PhysCar>       mPhysCars;

    /// <summary>
    /// Needs OnEnable to have run first, because ArrangeScoreBoard writes into the rows and header
    /// items that OnEnable finds.
    /// </summary>
    public void ShowScreen()
    {
        //Display info
        mTxtHeader = FindItem("TxtHeading");
        if (mTxtHeader == null)
            Debug.LogError("Could not find : TxtHeading");

        // Must be set before ArrangeScoreBoard, because both the sort key and the medal bar state
        // depend on it.
        mResultScreen = ResultScreen.CURRENT_PTS;

        ArrangeScoreBoard();

        // Starts the delay that Update checks with HasTimeElapsed, so A is only acted on once the
        // delay has passed.
        DelayInput.RecordClickTime();

        // mPhysCars was assigned by the ArrangeScoreBoard call above.
        StartCoroutine(AnimateItems(mPhysCars));
    }

    /// <summary>
    /// Makes row i visible at 0.1 s intervals; with six cars, the last row appears about 0.5 s
    /// after the first.
    /// </summary>
    IEnumerator AnimateItems(List<PhysCar> physCars)
    {
        for (int i = 0; i < physCars.Count; i++)
        {
            mUiItems[i].SetVisibility(true);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public override void Update()
    {
        WiiInputControl.ShowCorrectItem(0, mAButtons[0], mAButtons[1]);

        if (UiGenericDB.pIsClickOk)
        {
            bool aPressed = WiiInputControl.WiiCheckForButtonDown(
                            0, WiiButton.ClassicA, WiiButton.One, KeyCode.A);

            // The enabled check stops handling after dismissal, even if Update still runs this
            // frame.
            if (enabled && DelayInput.HasTimeElapsed())
            {
                //If wii button or A key pressed
                if (aPressed)
                {
                    bool bShowResultScreen = true;

                    // Grand prix stage 2 or later, first press: switch to the totals page and
                    // re-sort, and return so the screen stays open. For example, at stage 2 of 4
                    // the first A shows totals and the second A closes the screen.
                    if ((GameManager.pGameMode == GameModes.GRAND_PRIX) &&
                        (UiGrandPrix.pGrandPrixIdx > 1) &&
                        mResultScreen == ResultScreen.CURRENT_PTS)
                    {
                        mResultScreen = ResultScreen.ACCUM_PTS;
                        ArrangeScoreBoard();
                        return;
                    }
                    else if ((GameManager.pGameMode == GameModes.GRAND_PRIX) && (mResultScreen == ResultScreen.ACCUM_PTS) &&
                        (UiGrandPrix.pGrandPrixIdx >= UiGrandPrix.mGrandPrixTheme.Length))
                    {
                        bShowResultScreen = false;
                    }

                    // Clearing the page and disabling the component makes later A presses do
                    // nothing here.
                    mResultScreen = ResultScreen.NONE;
                    enabled = false;

                    // Hides all six rows that OnEnable created.
                    for (int i = 0; i < 6; i++)
                        mUiItems[i].SetVisibility(false);

                    if (bShowResultScreen)
                    {
                        WiiCursorManager.pShowCursor = true;

                        //Show next screen (Ask to exit to main menu or restart)
                        GameManager.pInstance.ShowEndGameUi();
                    }
                    else
                    {
                        //Show scores
                        UiScores script = GameManager.pUiGameInstanceObject.GetComponent(typeof(UiScores)) as UiScores;
                        script.enabled = true;
                        script.ShowScreen();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs on every enable and finds the items again each time; only the row cloning is limited to
    /// the first enable.
    /// </summary>
    void OnEnable()
    {
        mAButtons[0] = FindItem("BtnRemoteA");
        mAButtons[1] = FindItem("BtnClassicA");

        mBkgGoldBar = FindItem("BkgResultGold");
        if (mBkgGoldBar == null)
            Debug.LogError("Could not find Item named : " + "BkgResultGold");

        mBkgSilverBar = FindItem("BkgResultSilver");
        if (mBkgSilverBar == null)
            Debug.LogError("Could not find Item named : " + "BkgResultSilver");

        mBkgBronzeBar = FindItem("BkgResultBronze");
        if (mBkgBronzeBar == null)
            Debug.LogError("Could not find Item named : " + "BkgResultBronze");

        UiItem bkgHeader = FindItem("BkgResultsHeader");
        UiItem bkgTitle = FindItem("BkgResultsTitle");
        mHdrTxtColumn4 = bkgTitle.FindChildItemAt(3);
        mHdrTxtColumn5 = bkgTitle.FindChildItemAt(4);

        if (!mItemsDuplicated)
        {
            mItemsDuplicated = true;

            float xPos = 0f;
            float yPos = 0f;
            UiItem uiItem = null;

            //find base position
            Vector2 cellPos = bkgHeader.GetPosition();
            // Rows start 10 above the header and each one adds 54 before it is placed, so row i
            // sits at header y - 10 + 54 * (i + 1): the first row is 44 below the header and the
            // sixth is 314 below.
            yPos = cellPos.y - 10f;
            xPos = bkgHeader.GetPosition().x;

            mUiItems = new UiItem[6];

            for (int i = 0; i < 6; i++)
            {
                uiItem = DuplicateItem("BkgResultsHeader");

                yPos += 54;
                AppendItem(uiItem);
                mUiItems[i] = uiItem;
                uiItem.SetPosition(xPos, yPos);
                uiItem.SetVisibility(true);

                // Placeholder text in all five cells until ArrangeScoreBoard overwrites it.
                uiItem.FindChildItemAt(0).SetText((i + 1).ToString());
                uiItem.FindChildItemAt(1).SetText((i + 1).ToString());
                uiItem.FindChildItemAt(2).SetText((i + 1).ToString());
                uiItem.FindChildItemAt(3).SetText((i + 1).ToString());
                uiItem.FindChildItemAt(4).SetText((i + 1).ToString());
            }
        }
    }

    /// <summary>
    /// Picks the heading, column headers and sort key for the current mode and page, sorts the
    /// shared car list in place, and then writes the rank, character blip, name, points and score
    /// into row i for the i-th sorted car.
    /// </summary>
    void ArrangeScoreBoard()
    {
        PhysCarComparer comparer = new PhysCarComparer();
        mPhysCars = GameManager.pLevelManager.mPhysCars;

        //Set all medal bars to inactive state
        HideMedalBars();

        // True once the stage index reaches the theme count; for example, stage 4 of 4 shows the
        // final heading.
        bool bFinalResults = (UiGrandPrix.pGrandPrixIdx >= UiGrandPrix.mGrandPrixTheme.Length);

        switch (GameManager.pGameMode)
        {
            case GameModes.COLLECTION_RACE:
                mHdrTxtColumn4.SetVisibility(false);
                mTxtHeader.SetText("Collection Race Results.");
                mHdrTxtColumn5.SetText("Items Collected");
                // Collection races rank by items collected, and column 5 holds the count.
                comparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.COINS_COLLECTED;
                break;
            case GameModes.GRAND_PRIX:
                if (mResultScreen == ResultScreen.CURRENT_PTS)
                {
                    mHdrTxtColumn4.SetText("Points");
                    mHdrTxtColumn5.SetVisibility(true);
                    mHdrTxtColumn5.SetText("Time Taken");
                    // The current-stage page is ranked by race time, while column 4 shows the
                    // points earned for each finishing position.
                    comparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.RACE_TIME;
                }
                else if (mResultScreen == ResultScreen.ACCUM_PTS)
                {
                    mHdrTxtColumn5.SetVisibility(false);
                    mHdrTxtColumn4.SetText("Total");
                    // The totals page is ranked by accumulated points, and the time column is
                    // hidden.
                    comparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.POINTS;
                }

                if (bFinalResults)
                {
                    mTxtHeader.SetText("Grand Prix Final Results :");
                }
                else
                    mTxtHeader.SetText("Grand Prix Results - " + UiGrandPrix.pGrandPrixIdx + " of " + UiGrandPrix.mGrandPrixTheme.Length);

                break;
            case GameModes.SINGLERACE: 
            case GameModes.TIMEATTACK:
                // Single race and time attack share this layout, and every row after the first is
                // hidden.
                mTxtHeader.SetText("Single Race Results :");
                comparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.RACE_TIME;
                mHdrTxtColumn4.SetVisibility(false);
                mHdrTxtColumn5.SetText("Time Taken");
                for (int i = 1; i < mUiItems.Length; i++)
                    mUiItems[i].SetVisibility(false);
                break;
            case GameModes.SURVIVAL:
                mTxtHeader.SetText("Knock Out Results :");
                // Knock-out ranks by position and also hides every row after the first.
                comparer.pComparisonMethod = PhysCarComparer.ComparisonMethod.POSITION;
                mHdrTxtColumn4.SetVisibility(false);
                mHdrTxtColumn5.SetText("Time Taken");
                for (int i = 1; i < mUiItems.Length; i++)
                    mUiItems[i].SetVisibility(false);
                break;
        }

        mPhysCars.Sort(comparer);

        // Needs at most six cars, because mUiItems has only six rows.
        for (int i = 0; i < mPhysCars.Count; i++)
        {
            UiItem item = mUiItems[i];
            UiItem txtPos = item.FindChildItemAt(0);
            UiItem carIcon = item.FindChildItemAt(1);
            UiItem txtName = item.FindChildItemAt(2);
            UiItem txtPoints = item.FindChildItemAt(3);
            UiItem txtScore = item.FindChildItemAt(4);

            txtPos.SetText((i + 1).ToString());

            if (UiCharacterBlips.pInstance != null)
                carIcon.SetTexture(UiCharacterBlips.pInstance.GetCharacterBlip(mPhysCars[i].pCharacterIndex));

            carIcon.SetText("");
            txtName.SetText(mPhysCars[i].name);

            if (GameManager.pGameMode == GameModes.SINGLERACE || GameManager.pGameMode == GameModes.TIMEATTACK)
            {
                txtPoints.SetVisibility(false);
                txtScore.SetText(GameUtilities.TimeFormat(mPhysCars[i].pRaceTime));
            }
            else if (GameManager.pGameMode == GameModes.SURVIVAL)
            {
                bool bEliminated = mPhysCars[i].pIsEliminated;
                txtPoints.SetText(bEliminated ? "Eliminated" : "");

                // Eliminated cars show dashes instead of a race time.
                if (bEliminated)
                    txtScore.SetText("------");
                else
                    txtScore.SetText(GameUtilities.TimeFormat(mPhysCars[i].pRaceTime));
            }
            else if (GameManager.pGameMode == GameModes.COLLECTION_RACE)
            {
                txtPoints.SetVisibility(false);
                txtScore.SetText(mPhysCars[i].pCoinsCollected.ToString());
            }
            else if (GameManager.pGameMode == GameModes.GRAND_PRIX)
            {
                if (mResultScreen == ResultScreen.CURRENT_PTS) // current race results
                {
                    // Points are indexed by finishing position minus one, so 1st place reads
                    // _GrandPrixPts[0].
                    txtPoints.SetText(GameManager.pInstance._GrandPrixPts[mPhysCars[i].pPosition - 1].ToString());
                    txtScore.SetText(GameUtilities.TimeFormat(mPhysCars[i].pRaceTime));
                }
                else if (mResultScreen == ResultScreen.ACCUM_PTS) // accumulated results
                {
                    // Totals come from the car's accumulated grand prix points, and the score cell
                    // is hidden.
                    txtPoints.SetText(mPhysCars[i].GetGrandPrixPoints().ToString());
                    txtScore.SetVisibility(false);
                }
            }
        }
    }

    /// <summary>
    /// Despite its name, it toggles each bar's two children. For collection races and the grand
    /// prix current-stage page, child 0 is hidden and child 1 is shown; in every other case the
    /// reverse holds. A bar that was not found is skipped.
    /// </summary>
    void HideMedalBars()
    {
        if (GameManager.pGameMode == GameModes.COLLECTION_RACE ||
            (GameManager.pGameMode == GameModes.GRAND_PRIX && mResultScreen == ResultScreen.CURRENT_PTS))
        {
            if (mBkgGoldBar != null)
            {
                mBkgGoldBar.FindChildItemAt(0).SetVisibility(false);
                mBkgGoldBar.FindChildItemAt(1).SetVisibility(true);
            }

            if (mBkgSilverBar != null)
            {
                mBkgSilverBar.FindChildItemAt(0).SetVisibility(false);
                mBkgSilverBar.FindChildItemAt(1).SetVisibility(true);
            }

            if (mBkgBronzeBar != null)
            {
                mBkgBronzeBar.FindChildItemAt(0).SetVisibility(false);
                mBkgBronzeBar.FindChildItemAt(1).SetVisibility(true);
            }
        }
        else
        {
            if (mBkgGoldBar != null)
            {
                mBkgGoldBar.FindChildItemAt(0).SetVisibility(true);
                mBkgGoldBar.FindChildItemAt(1).SetVisibility(false);
            }

            if (mBkgSilverBar != null)
            {
                mBkgSilverBar.FindChildItemAt(0).SetVisibility(true);
                mBkgSilverBar.FindChildItemAt(1).SetVisibility(false);
            }

            if (mBkgBronzeBar != null)
            {
                mBkgBronzeBar.FindChildItemAt(0).SetVisibility(true);
                mBkgBronzeBar.FindChildItemAt(1).SetVisibility(false);
            }
        }
    }
}
