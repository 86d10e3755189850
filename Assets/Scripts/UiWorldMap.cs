/*
 * Theme-selection screen with four theme buttons. Clicking a theme stores it in
 * GameManager.pSelectedTheme, disables this screen and opens track selection. Back clears the
 * theme and returns to difficulty selection, or to the player-count screen when a controller error
 * is flagged. While an error is flagged, other clicks are ignored and Back is also mapped to
 * controller input in Update.
 */
using UnityEngine;

/// <summary>
/// Implements World Map(themes) functionality.
/// </summary>
public class UiWorldMap : UiScrollButtons
{
    
    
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
            mButtons = new UiItem[4];

            mButtons[0] = FindItem("BtnSnowyPeak");
            mButtons[1] = FindItem("BtnDesert");
            // ProcessClicked maps this button to Themes.PREHISTORIC.
            mButtons[2] = FindItem("BtnAdventureAlley");
            mButtons[3] = FindItem("BtnScuba");
        }

        if (mNoteRemote == null)
        {
            mNoteRemote = FindItem("AniMenuNoteRemote");
            mNoteClassic = FindItem("AniMenuNoteClassic");
        }

        base.OnEnable();
    }

    public override void Update()
    {
        base.Update();
        CheckControllerError();
        CheckControllerType();

        if (mIsError == true)
        {
            if (WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicA, WiiButton.RemoteButtonMinus, KeyCode.B))
                ProcessClicked(FindItem("BtnBack"));
        }
    }
    
    public override void ProcessClicked(UiItem inItem)
    {
        // The base handler runs for every click, including ones that are ignored below during an
        // error.
        base.ProcessClicked(inItem);

        string name = inItem.GetName();

        if (mIsError == true && name != "BtnBack")
            return;

        if (name == "BtnSnowyPeak")
        {
            SetTheme(Themes.SNOWYPEAK);
        }
        else if (name == "BtnDesert")
        {
            SetTheme(Themes.DESERT);
        }
        else if (name == "BtnAdventureAlley")
        {
            SetTheme(Themes.PREHISTORIC);
        }
        else if (name == "BtnScuba")
        {
            SetTheme(Themes.SCUBA);
        }

        else if (name == "BtnBack")
        {
            // The theme goes back to END so the next screens don't use a theme from an
            // earlier visit.
            GameManager.pSelectedTheme = Themes.END;      // reset selected theme
            this.enabled = false;
            Show(false);

            if (mIsError == true)
            {
                UiMainMenu.pInstance.pUiNumberOfPlayers.Show(true);
                UiMainMenu.pInstance.pUiNumberOfPlayers.enabled = true;

            }
            else
            {
                UiMainMenu.pInstance.pUiDifficulty.Show(true);
                UiMainMenu.pInstance.pUiDifficulty.enabled = true;
            }
            UiMainMenu.PlayAdvanceMenuSound(false);
        }
    }
    
    /// <summary>
    /// The theme is stored before track selection is enabled and shown, so that screen sees the new
    /// value.
    /// </summary>
    void SetTheme(Themes theme)
    {
        GameManager.pSelectedTheme = theme;
        this.enabled = false;
        UiMainMenu.pInstance.pUiTrackSelection.enabled = true;
        UiMainMenu.pInstance.pUiTrackSelection.Show(true);
        UiMainMenu.PlayAdvanceMenuSound(true);
    }
}
