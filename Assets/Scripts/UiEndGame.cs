/*
 * End-of-race menu with retry, next race and quit buttons. OnEnable places the panel, shows the
 * buttons for Grand Prix or versus mode and sets the tab navigation layout. ProcessClicked
 * restarts, loads the next Grand Prix race or returns to the game menu, then disables the menu.
 * Update keeps the cursor visible while the menu is active.
 */
using UnityEngine;
public class UiEndGame : UiTabButton
{
    UiItem mNextRaceBtn = null;
    
    string mItemName = "";
    UiItem mBtnRetryGP = null;
    UiItem mBtnRetry = null;
    
    public override void Start()
    {
        base.Start();

        mNextRaceBtn = FindItem("BtnNext");
        if (mNextRaceBtn == null)
        {
            Debug.LogError("Could not find BtnNext under UIEndGame.");
        }
    }
    public override void OnEnable()
    {
        base.OnEnable();

        // adjust the position of the buttons depending on the mode we are in (vs or single)
        if (GameManager.pGameMode == GameModes.GRAND_PRIX)
        {
            SetPosition(0.0f, 0.0f);
        }
        else
        {
            SetPosition(0.0f, -60.0f);
        }

        // The retry buttons are fetched in this branch, which runs only when BtnNext was still
        // missing. BtnNext is enabled for input once it is found.
        if (mNextRaceBtn == null)
        {
            mNextRaceBtn = FindItem("BtnNext");
            mBtnRetryGP = FindItem("BtnRetryGP");
            mBtnRetry = FindItem("BtnRetry");

            if (mNextRaceBtn == null)
            {
                Debug.LogError("Could not find BtnNext under UIEndGame.");
                return;
            }
            mNextRaceBtn.SetDisabled(false);
        }
        //Turn them all off first.
        mNextRaceBtn.SetVisibility(false);

        if (GameManager.pGameMode == GameModes.GRAND_PRIX)
        {
            // Next race is offered while the Grand Prix index is inside the theme array. With 3
            // themes, index 2 shows the button and index 3 hides it.
            int nextLevel = UiGrandPrix.pGrandPrixIdx;

            mNextRaceBtn.SetVisibility(nextLevel < UiGrandPrix.mGrandPrixTheme.Length);
            //if the next level is < then the length of the level array, turn it on.
            mBtnRetry.SetVisibility(false);
            mBtnRetryGP.SetVisibility(true);
            mRowSize = 3;
        }
        else//VS mode
        {
            mBtnRetry.SetVisibility(true);
            mBtnRetryGP.SetVisibility(false);
            mRowSize = 2;
        }
        WiiManager.pIsRacing = false;
        WiiCursorManager.pShowFirstOnly = true;
        SetKeyConfig(false);
        
        mSkipItems = 1;    // skip Level Icon
        mKartTabs = 0;   // don't look at Kart tabs

        mColumnSize = 1;    // BtnRetry and BtnQuit only occupy one column
        mScrollAllFourDirections = false;
    }
    public override void ProcessClicked(UiItem inItem)
    {
        base.ProcessClicked(inItem);
        mItemName = inItem.GetName();
        if (mItemName == "BtnRetry" || mItemName == "BtnRetryGP")
        {
            // Outside Grand Prix, a retry restarts the level in the loaded scene. A Grand Prix
            // retry clears the path data and the Grand Prix points, sets the level and reloads the
            // Racing scene.
            if (GameManager.pGameMode != GameModes.GRAND_PRIX)//Not GP Mode
            {
                GameManager.pInstance.StartGame();
                GameManager.pLevelManager.RestartLevel();
            }
            else//GP Mode
            {
                GameManager.DisableAllSceneCamera();
                WiiManager.pIsInGame = false;
                WiiManager.pIsRacing = false;

                PathManager.Destroy();
                Vehicle.ResetGrandPrixPts();
                UiGrandPrix.SetGrandPrixLevel();
                RsResourceManager.LoadLevel("Racing");
            }
        }
        else if (mItemName == "BtnNext")
        {
            // The current level's assets are unloaded before the Grand Prix level is set and the
            // Racing scene is loaded.
            Application.UnloadLevelAssets(GameManager.pInstance.pLocation, true);
            Debug.LogError("Unloaded the level : " + GameManager.pInstance.pLocation);
            UiGrandPrix.SetGrandPrixLevel();
            GameManager.DisableAllSceneCamera();
            RsResourceManager.LoadLevel("Racing");
        }
        else if (mItemName == "BtnQuit")
        {
            // Quitting ends the game, resets to one controller and loads GameMenu.
            GameManager.pInstance.EndGame();
            WiiInputControl.pNbControllers = 1;
            RsResourceManager.LoadLevel("GameMenu");
        }
        // Any click, including one on an item that matches none of these names, disables the menu
        // and clears pShowFirstOnly.
        enabled = false;
        WiiCursorManager.pShowFirstOnly = false;
    }
    public override void Update()
    {
        if (!WiiCursorManager.pShowCursor)
        {
            WiiCursorManager.pShowCursor = true;
        }
        base.Update();
    }
}
