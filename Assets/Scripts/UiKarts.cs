using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//kart selection ui 
public class UiKarts : UiTabButton 
{

    Transform     	mAccelerationBarObj = null;         //acceleration parameter bar object
    Transform     	mWeightBarObj       = null;         //weight parameter bar object
    Transform     	mControlBarObj      = null;         //control parameter bar object
    Transform     	mSpeedBarObj        = null;         //speed parameter bar object
    float         	mInitialMaxX;
    int           	mPlayerCount;                       //counts the player model spawning. we use 1 model with different character and kart

	public float 	_RotationSpeed = 0.5f;              //rotation speed of the character
    public GUISkin[] _LockedKarts = new GUISkin[6];     //textures for locked karts
    public GameObject[] _CharacterKarts = new GameObject[12];  //holds 12 modeled kart and characters
    int           mCurrentKart;                         //variable helper for the character displayed

    UiItem          mBtnLeftScroll  = null;             //left scroll button
    UiItem          mBtnRightScroll = null;             //right scroll button
    UiItem          mTxtPage        = null;             //page indicator for kart tabs
  
    Vector3  mInitialScale = Vector3.zero;              //initial scale of the parameter bars
  
    string[] mLockedKartNames = { "BtnKart11", "BtnKart13", "BtnKart15", "BtnKart16", "BtnKart17" };    //name for the buttons of locked kart
  
    int     mSelectedCharacterID = -1;                 //holds character ID
    int     mKartPage = -1;                            //current page
    int     mLeftBtnVisbility = -1;                    //visibility of the left scroll button
    int     mRightBtnVisbility = -1;

    public UiKarts() {}
	public int pPlayerCount
	{
		get
		{
			return mPlayerCount;
		}
		set
		{
			mPlayerCount = value;
		}
	}

    public override void Awake()
    {
        base.Awake();
    }

    private void EnableCharacter(bool isEnable, int charId)
    {
        // An out-of-range or negative id changes nothing, and the previous model stays shown.
        if (_CharacterKarts != null && _CharacterKarts.Length > charId && charId>-1)
        {
            // With true, the old model is hidden and all rotations are reset before the new one
            // copies the old model's rotation. After the reset, that copied rotation is identity.
            if (mSelectedCharacterID != -1)
            {
                _CharacterKarts[mSelectedCharacterID].SetActiveRecursively(!isEnable);
                ResetRotation();
            }

            if (charId >= 0)
            {
                //retain the last rotation of the character
                if (mSelectedCharacterID >= 0)
                    _CharacterKarts[charId].transform.rotation = _CharacterKarts[mSelectedCharacterID].transform.rotation;
            }

            //show the model
            _CharacterKarts[charId].SetActiveRecursively(isEnable);
            _CharacterKarts[charId].transform.localPosition = new Vector3(1.4f, 1.04f, 7.35f);
            // The model is placed at a fixed spot in front of the menu camera each time it is
            // shown.
            mSelectedCharacterID = charId;
        }
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();

        //initialize kart page with page 1
        if (mLeftBtnVisbility == -1 && mRightBtnVisbility == -1)                 //to init only in the start of the application
        {
            mLeftBtnVisbility = 0;                                               //left button with 0 as starting value
            mRightBtnVisbility = mLeftBtnVisbility + 5;                          //right button with 0 + 5 as starting value
            ScrollButtonVisibility();                                            //display the new buttons
        }
        // References are fetched after the scroll setup. ScrollButtonVisibility relies on
        // mBtnLeftScroll, which is filled in OnEnable, so OnEnable must run before Start.
        GetReferences();
    }

    void GetReferences()
    {
        if (mAccelerationBarObj == null)
        {
            Transform fillerBarParentObj = GameObject.Find("PfKartSelectionFillerBars").transform;
            mAccelerationBarObj = fillerBarParentObj.Find("PfAccelerationBarFiller");
            mSpeedBarObj = fillerBarParentObj.Find("PfSpeedBarFiller");
            mControlBarObj = fillerBarParentObj.Find("PfControlBarFiller");
            mWeightBarObj = fillerBarParentObj.Find("PfWeightBarFiller");

            //save the initial scale of acceleration bar
            mInitialScale = mAccelerationBarObj.localScale;

            //save the initial right position to be used in alignment of the bars
            mInitialMaxX = mAccelerationBarObj.renderer.bounds.max.x;
        }
    }


    // OnEnable
    public override void OnEnable()
    {		
        base.OnEnable();
        GetReferences();

        //uiTabButton settings
        mSkipItems       = 2;
        mMinTab          = 0;
        mMaxTab          = 18;
        mRowSize         = 3;                         //set the rows of tab
        mColumnSize  = 2;                      //set the column of tab
        mScrollAllFourDirections = true;

        SetInteractive(true);

        DisplayKart();

        UiProfiles.mCharacterPlane.transform.position = new Vector3(-0.49f, 3.13f, 12.4f);
        UiProfiles.mCharacterPlane.transform.localScale = new Vector3(0.25f, 0.1f, 0.16f);

		// update the keyconfig
		SetKeyConfig(true);
        EnableFillerBars();

        if (mNoteRemote == null)
        {
            mNoteClassic = FindItem("AniMenuNoteClassic");
            mNoteRemote = FindItem("AniMenuNoteRemote");
        }

        if (mBtnLeftScroll == null)
        {
            mBtnLeftScroll = FindItem("BtnLeftScroll"); //get the reference of left scroll button
            mBtnRightScroll = FindItem("BtnRightScroll"); //get the reference of right scroll button
            mTxtPage = FindItem("TxtPage"); //get reference of the page indicator
        }
        ScrollButtonVisibility(); //display newly visible buttons
        CheckForUnlockedKarts();
    }

    void EnableFillerBars()
    {
        SetFillerBarsRenderState(true);
    }

    void DisableFillerBars()
    {
        SetFillerBarsRenderState(false);
    }

    void SetFillerBarsRenderState(bool flag)
    {
        mAccelerationBarObj.renderer.enabled = flag;
        mSpeedBarObj.renderer.enabled = flag;
        mControlBarObj.renderer.enabled = flag;
        mWeightBarObj.renderer.enabled = flag;
    }

    public override void OnDisable()
    {
        DisableFillerBars();
        ResetRotation();

        base.OnDisable();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();

        // Outside the editor, input is blocked while a system message is pending and allowed again
        // once it clears.
        if(!Application.isEditor)
        {
            if(WiiManager.pWiiMessage != WiiMessageType.None)
            {
                SetInteractive(false);
            }
            else
            {
                SetInteractive(true);
            }
        }
        

        //Rotate Object
        if (mCurrentKart != -1)
        {
            if (_CharacterKarts != null && _CharacterKarts.Length > mSelectedCharacterID && mSelectedCharacterID>-1)
                _CharacterKarts[mSelectedCharacterID].transform.Rotate(Vector3.up * _RotationSpeed);
        }

		// Hovering only changes the kart while the tab is inside the 18 kart buttons, 0 to 17, and
		// differs from the kart shown, so the model is not rebuilt every frame.
		if(GetMouseOverItem() != null && mCurrentKart != mCurrentTabIndex && mCurrentTabIndex < (int)KartType.END && mCurrentTabIndex >= 0)
		{
            mCurrentKart = mCurrentTabIndex; //the captured tab number will be the kart number
            DisplayKart();
            AdjustKartParamBars();          //param bar will updated below the kart displayed
        }
      
        CheckControllerType();
        
    } // Update


    void AdjustKartParamBars()
    {
        Vector3 tempVector3;

        KartInfo kartInfo = UiMainMenu.pInstance.pKartInfo;

        int currentKart = mCurrentKart;
        int arraySize = kartInfo._KartData.Length;

        // Kart numbers above the end of the stat table are clamped to the last entry rather than
        // indexing past it.
        if (currentKart >= arraySize)
        {
            currentKart = arraySize - 1;
        }
  
        // Stats are stored as 0-100. For example, a stat of 75 scales the bar to 0.75 of its full
        // width.
        float paramFiller = 0.01f; // to get 0 - 100% in floating point

        tempVector3 = mInitialScale;
        tempVector3.x *= (kartInfo._KartData[currentKart]._Acceleration * paramFiller);

        ScaleAndLeftAlignBar(mAccelerationBarObj, tempVector3);

        tempVector3 = mInitialScale;
        tempVector3.x *= (kartInfo._KartData[currentKart]._Speed * paramFiller);

        ScaleAndLeftAlignBar(mSpeedBarObj, tempVector3);

        tempVector3 = mInitialScale;
        tempVector3.x *= (kartInfo._KartData[currentKart]._Weight * paramFiller);

        ScaleAndLeftAlignBar(mWeightBarObj, tempVector3);

        tempVector3 = mInitialScale;
        tempVector3.x *= (kartInfo._KartData[currentKart]._Handling * paramFiller);

        ScaleAndLeftAlignBar(mControlBarObj, tempVector3);
    }


    /// <summary>
    /// Scaling shrinks the bar around its centre, so it is then shifted until its right edge is
    /// back at the saved maximum x; the width change is anchored to that edge.
    /// </summary>
    void ScaleAndLeftAlignBar(Transform t, Vector3 scale)
    {
        t.localScale = scale;

        float deltaPos = mInitialMaxX - t.renderer.bounds.max.x;
        t.position += Vector3.right * deltaPos;
    }

    // Initialize
    public override void Initialize()
    {
        base.Initialize();
    }


    // ProcessClicked
    public override void ProcessClicked(UiItem inItem)
    {

        base.ProcessClicked(inItem);        //do the base func

        UiInterface.MarkInputProcessed();
        string name = inItem.GetName();     //get the item name

        if (name == "BtnOkay")
        {
            TransitToNextScreen();
        }
        else if (name == "BtnBack")
        {
            enabled = false;
            StartCoroutine(PreviousScreen());
        }
        else if (name == "BtnLeftScroll")
        {
            // The page window is tracked by its first and last button numbers, which always differ
            // by 5: 0-5, 6-11 or 12-17. These two values are compared as pairs throughout the
            // class, so they must change together.
            if (mLeftBtnVisbility == 0 && mRightBtnVisbility == 5)       //disable when one page only displayed
            {
                return;
            }

            string ItemPattern = "BtnKart";                              //string constant for the buttons
            UiItem TempItem = null;                                      //temporary item holder

            // The loop runs six times, moving both ends of the window down by one each time, so a
            // full page of six buttons is swapped and the window lands on the previous page.
            for (int index = 0; index <= 5; index++)
            {
                //Display the buttons in left side and hide the buttons in right side
                mLeftBtnVisbility--;                                     //decrement left visiblity of the kart
                TempItem = FindItem(ItemPattern + mLeftBtnVisbility);    //find the item with the BtnKart'a' ('a' is an integer)
                TempItem.SetVisibility(true);                            //show the found item
                TempItem = FindItem(ItemPattern + mRightBtnVisbility);   //find the item with the BtnKart'b' ('b' is an integer)
                TempItem.SetVisibility(false);                           //hide the found item
                mRightBtnVisbility--;                                    //decrement right visiblity and thus making the pattern for the buttons
            }
            ScrollButtonVisibility();
        }                                                                //Every pressed of the left scroll button makes 
                                                                         //the tab indexer go down by 6 times
        else if (name == "BtnRightScroll")
        {
            if (mLeftBtnVisbility == 12 && mRightBtnVisbility == 17)     //disable when last page is displayed
            {
                return;
            }

            string ItemPattern = "BtnKart";                              //string constant for the buttons
            UiItem TempItem = null;                                      //temparory item holder

            // Each of the six passes hides the leftmost button before both ends advance, then
            // shows the new rightmost one, so the window moves by exactly one page of six.
            for (int index = 0; index <= 5; index++)
            {
                TempItem = FindItem(ItemPattern + mLeftBtnVisbility);    //find the item with the BtnKart'a' ('a' is an integer)
                TempItem.SetVisibility(false);                           //hide the found item
                mLeftBtnVisbility++;                                     //increment left visiblity of the kart
                mRightBtnVisbility++;                                    //increment right visiblity and thus making the pattern for the buttons
                TempItem = FindItem(ItemPattern + mRightBtnVisbility);   //find the item with the BtnKart'b' ('b' is an integer)
                TempItem.SetVisibility(true);                            //show the found item
            }
            //Hide the buttons in left side and display the buttons in right side
            ScrollButtonVisibility();
        }
        //Every pressed of the right scroll button makes 
        //the tab indexer go up by 6 times
        else                                                             //and if the above doesn't match
        {
            string num = null;                                           //hold the last digits
            // Seven is the length of "BtnKart", so "BtnKart14" yields "14". If the rest is not a
            // number, TryParse leaves mCurrentKart at 0.
            num = name.Substring(7);                                     //substring slices off the "BtnKart" prefix
            int.TryParse(num, out mCurrentKart);                         //mCurrentKart parse by num

            DisplayKart();
            TransitToNextScreen();
        }
    } // ProcessClicked

    // LoadAfterSave
    IEnumerator LoadAfterSave()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (WiiManager.pLastSaveComplete)
            {
                RsResourceManager.LoadLevel("Racing");
                break;
            }
        }
    } // LoadAfterSave


    // UpdatePlayerDataInfo
    void UpdatePlayerDataInfo()
    {
        SetInteractive(false);
        StartCoroutine(LoadAfterSave());
    } // UpdatePlayerDataInfo


    // DisplayKart
    void DisplayKart()
    {		
        // If not yet enabled
        if(!enabled)
        {
            return;
        }
        
        EnableCharacter(true,mCurrentKart);

        DisplayName();
        // The selected character is placed into whichever kart model is now active.
        UiCharacters.AddCharacterToKart(_CharacterKarts[mSelectedCharacterID].transform, UiMainMenu.pInstance.pUiCharacters.pSelectedCharacter);	
        
        AdjustKartParamBars();
    } // DisplayKart


    void DisplayName()
    {
        // The kart number is cast to KartType, so button order must match the enum order.
        // Underscores in the enum name show as spaces.
        string kartName = ((KartType)mCurrentKart).ToString();
        UiItem txtKart = FindItem("TxtCharacter");

        txtKart.SetText(kartName.Replace("_", " "));
    }

    void ResetRotation()
    {
        foreach (GameObject obj in _CharacterKarts)
        {
            obj.transform.rotation = Quaternion.identity;
        }
    }

    // ButtonPrevious
    public override void ButtonPrevious()
    {
        base.ButtonPrevious();

        // Tabs 18 and above are the extra items, such as the okay, back and scroll buttons, and
        // they do not select a kart.
        if (mItems[mCurrentTabIndex].GetTab() < (int)KartType.END)
        {
            mCurrentKart = mItems[mCurrentTabIndex].GetTab();
            DisplayKart();
        }
    } // ButtonPrevious


    // ButtonNext
    public override void ButtonNext()
    {
        base.ButtonNext();

        if (mItems[mCurrentTabIndex].GetTab() < (int)KartType.END)
        {
            mCurrentKart = mItems[mCurrentTabIndex].GetTab();
            DisplayKart();
        }
    } // ButtonNext


    // TransitToNextScreen
    void TransitToNextScreen()
    {
        //deactive kart screen to go to next screen
        enabled = false;
        Show(false);
        DisableAllKart();

        if(PlayerManager.pInstance!=null)
        {
            // The choice is stored for player slot 0 only.
            PlayerManager.pInstance.SetPlayerKart(0, (KartType)mCurrentKart);
        }

	    UiProfiles.mCharacterPlane.active = false;      //hide plane


        UiMainMenu.pInstance.pUiDifficulty.Show(true);  //show next screen
        UiMainMenu.pInstance.pUiDifficulty.enabled = true;
        UiMainMenu.PlayAdvanceMenuSound(true);
    }

    void ScrollButtonVisibility()
    {
        mBtnLeftScroll.SetDisabled(true);
        mBtnLeftScroll.SetVisibility(false);
        mBtnRightScroll.SetDisabled(true);
        mBtnRightScroll.SetVisibility(false);

        // Any window that is neither the first nor the last page is taken as page 2.
        if (mLeftBtnVisbility == 0 && mRightBtnVisbility == 5)     //First page
        {
            mKartPage = 1;
            mKartTabs = 0;

            SetPageText();
        }
        else if (mLeftBtnVisbility == 12 && mRightBtnVisbility == 17) //Last page
        {
            mKartPage = 3;
            mKartTabs = 12;

      		SetPageText();
        }
        else                                                       //Inbetween
        {
            mKartPage = 2;
            mKartTabs = 6;

      		SetPageText();
        }
    }

    public override void ButtonPlus()
    {
        int previousTabIndex = mCurrentTabIndex;
        base.ButtonPlus();

        // The base call has already moved the tab. The page test uses the window as it was before
        // scrolling, so page 1 goes to tab 6 and page 2 goes to tab 12; page 3 has no next page
        // and is left alone.
        if (mLeftBtnVisbility == 0 && mRightBtnVisbility == 5)  // last element of page 1, need to scroll right
        {
            //scroll the pages
            ProcessClicked(mBtnRightScroll);

            //set the hover on the first element of next page
            ProcessHoverExit(mItems[previousTabIndex]);
            // Row and column are reset along with the index so that the grid navigation in the
            // base class agrees with the jump to the first button of the new page.
            mCurrentTabIndex = 6;
            mCurrentRow = 0;
            mCurrentColumn = 0;
            mCurrentKart = mCurrentTabIndex;
            ProcessHoverEnter(mItems[mCurrentTabIndex]);

            //display kart on first element
            DisplayKart();
        }
        else if (mLeftBtnVisbility == 6 && mRightBtnVisbility == 11) // last element of page 2, need to scroll right
        {
            //scroll the pages
            ProcessClicked(mBtnRightScroll);

            //set the hover on the first element of next page
            ProcessHoverExit(mItems[previousTabIndex]);
            mCurrentTabIndex = 12;
            mCurrentRow = 0;
            mCurrentColumn = 0;
            mCurrentKart = mCurrentTabIndex;
            ProcessHoverEnter(mItems[mCurrentTabIndex]);

            //display kart on first element
            DisplayKart();
        }
        else
        {
            return;
        }
    }

    public override void ButtonMinus()
    {
        int previousTabIndex = mCurrentTabIndex;
        base.ButtonMinus();

        // Page 3 goes back to tab 6 and page 2 goes back to tab 0. On page 1 no scroll happens.
        if (mLeftBtnVisbility == 12 && mRightBtnVisbility == 17) //at page 3
        {
            ProcessClicked(mBtnLeftScroll);

            //set the hover on the first element of previous page
            ProcessHoverExit(mItems[previousTabIndex]);
            mCurrentTabIndex = 6;
            mCurrentRow = 0;
            mCurrentColumn = 0;
            mCurrentKart = mCurrentTabIndex;
            ProcessHoverEnter(mItems[mCurrentTabIndex]);

            //display kart on first element
            DisplayKart();
        }
        else if (mLeftBtnVisbility == 6 && mRightBtnVisbility == 11)     //at page 2
        {
            ProcessClicked(mBtnLeftScroll);

            //set the hover on the first element of previous page
            ProcessHoverExit(mItems[previousTabIndex]);
            mCurrentTabIndex = 0;
            mCurrentRow = 0;
            mCurrentColumn = 0;
            mCurrentKart = mCurrentTabIndex;
            ProcessHoverEnter(mItems[mCurrentTabIndex]);

            //display kart on first element
            DisplayKart();
        }
        else
        {
            return;
        }
    }

    // ButtonUp
    public override void ButtonUp()
    {
        base.ButtonUp();

        if (mItems[mCurrentTabIndex].GetTab() < (int)KartType.END)
        {
            mCurrentKart = mItems[mCurrentTabIndex].GetTab();
            DisplayKart();
        }
    } // ButtonUp


    // ButtonDown
    public override void ButtonDown()
    {
        UtDebug.LogError("xxx---------xxxxxxxxxx-xxxxxxx : ButtonDown");
        base.ButtonDown();

        if (mItems[mCurrentTabIndex].GetTab() < (int)KartType.END)
        {
            mCurrentKart = mItems[mCurrentTabIndex].GetTab();
            DisplayKart();
        }
    } // ButtonDown

    void SetPageText()
    {
        mTxtPage.SetText("Page " + mKartPage + " / 3");
    }

    //check the Unlock information as to which karts are unlocked and not
    void CheckForUnlockedKarts()
    {
        KartType[] kartCycle = UnlockInfo.pInstance.UnlockedKarts();
        UiItem kartItem = null;
        int kartIndex = -1;

        // All five start locked, then each unlocked one gets its own art; a kart type not in the
        // switch changes nothing.
        UnLockKarts(kartItem, 5);
        foreach (KartType kCycle in kartCycle)
        {
            switch (kCycle)
            {
                case KartType.P9000:      kartItem = FindItem(mLockedKartNames[0]); kartIndex = 0; break;
                case KartType.ELIMINATOR: kartItem = FindItem(mLockedKartNames[1]); kartIndex = 1; break;
                case KartType.DT500:      kartItem = FindItem(mLockedKartNames[2]); kartIndex = 2; break;
                case KartType.TOMAHAWK:   kartItem = FindItem(mLockedKartNames[3]); kartIndex = 3; break;
                case KartType.TM1000:     kartItem = FindItem(mLockedKartNames[4]); kartIndex = 4; break;
                default:                 kartItem = null; break;
            }

            if (kartItem != null && kartIndex != -1)
            {
                UnLockKarts(kartItem, kartIndex);
            }
        }

        // With no unlocked karts, index 5 makes UnLockKarts give all five special buttons the
        // locked skin and make them non-interactive.
        if (kartCycle.Length == 0)
        {
            kartIndex = 5;
            UnLockKarts(kartItem, kartIndex);
        }
 
    }

    void UnLockKarts(UiItem inItem, int inIndex)
    {
        // Indexes 0-4 give one button its own unlocked skin and make it clickable. Index 5 is the
        // shared locked skin applied to all five.
        if (inIndex != 5)
        {
            UiButton temp = inItem as UiButton;
            temp.Initialize(_LockedKarts[inIndex],  inItem.mItemInfo._Pos.x,  inItem.mItemInfo._Pos.y, inItem.mItemInfo._Priority);
            inItem.SetInteractive(true);
        }
        else if (inIndex == 5)
        {
            for (int i = 0; i < mLockedKartNames.Length; i++)
            {
                inItem = FindItem(mLockedKartNames[i]);
                UiButton temp = inItem as UiButton;
                temp.Initialize(_LockedKarts[inIndex], inItem.mItemInfo._Pos.x, inItem.mItemInfo._Pos.y, inItem.mItemInfo._Priority);
                inItem.SetInteractive(false);
            }
        }
    }

    IEnumerator PreviousScreen()
    {
        while (true)
        {
            // Waiting one frame before switching lets the click that started this finish being
            // processed first.
            yield return 0;

            UiProfiles.mCharacterPlane.transform.position = new Vector3(-0.4f, 3.15f, 12.4f);
            UiProfiles.mCharacterPlane.transform.localScale = new Vector3(0.25f, 0.1f, 0.15f);

            DisableAllKart();

            // The controller count is set back to one when returning to character selection.
            WiiInputControl.pNbControllers = 1;

            // Character selection is shown again only in single player.
            if (PlayerManager.pIsSinglePlayer)
            {
                UiMainMenu.pInstance.pUiCharacters.enabled = true;
                UiMainMenu.pInstance.pUiCharacters.Show(true);
            }
            UiMainMenu.PlayAdvanceMenuSound(false);
            break;
        }
    }

    void DisableAllKart()
    {
        foreach (GameObject obj in _CharacterKarts)
        {
            obj.SetActiveRecursively(false);
        }
    }

}
