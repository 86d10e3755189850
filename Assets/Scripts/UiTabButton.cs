/*
 * Drives keyboard, Wii remote and Classic controller navigation over a list of UI items, keeping a
 * current tab index that moves between items that pass IsValidButton. Update runs every frame. It
 * returns early on a controller error, when the menu is hidden or while input is delayed.
 * Otherwise it lets base.Update and mouse hover set the focus, handles the back button, and then
 * maps at most one pressed direction onto ButtonNext, ButtonPrevious, ButtonUp or ButtonDown.
 * Those four methods share the row and column counters: SetColumn and SetRow wrap them inside
 * mRowSize by mColumnSize, and mSkipItems and mKartTabs turn them into an index. After a pad or
 * key move, the mouse is ignored until the cursor moves more than _MouseSensitivity from the
 * position saved at the end of Update.
 */
using System.Collections;
using UnityEngine;

public class UiTabButton : UiInterface
{
	
	/// <summary>
	/// Wii remote bindings per direction; SetKeyConfig(false) moves Next and Previous onto the
	/// vertical pad directions.
	/// </summary>
	protected WiiButton mWiiNext            = WiiButton.DPadRight;
	protected WiiButton mWiiPrevious        = WiiButton.DPadLeft;
	protected WiiButton mWiiUp              = WiiButton.DPadUp;
	protected WiiButton mWiiDown            = WiiButton.DPadDown;
	protected WiiButton mWiiPlus            = WiiButton.Plus;
	protected WiiButton mWiiMinus           = WiiButton.Minus;
	
	/// <summary>
	/// Keyboard bindings, read only in the editor or multi-mouse branch of Update;
	/// SetKeyConfig(true) changes Plus and Minus to L and K.
	/// </summary>
	protected KeyCode mKeyNext              = KeyCode.RightArrow;
	protected KeyCode mKeyPrevious          = KeyCode.LeftArrow;
	protected KeyCode mKeyUp                = KeyCode.UpArrow;
	protected KeyCode mKeyDown              = KeyCode.DownArrow;
	protected KeyCode mKeyPlus              = KeyCode.Plus;
	protected KeyCode mKeyMinus             = KeyCode.Minus;
	
	/// <summary>
	/// Classic controller bindings, read by the Classic branch and by the combined
	/// WiiCheckForButtonDown checks.
	/// </summary>
	protected WiiButton mWiiClassicNext      = WiiButton.ARight;
	protected WiiButton mWiiClassicPrevious  = WiiButton.ClassicLeft;
	protected WiiButton mWiiClassicUp        = WiiButton.ClassicUp;
	protected WiiButton mWiiClassicDown      = WiiButton.ClassicDown;
	protected WiiButton mWiiClassicPlus      = WiiButton.PlusClassic;
	
	protected WiiButton mWiiClassicMinus     = WiiButton.Minus;
	
	/// <summary>
	/// Index into mItems of the focused item; Update skips its hover refresh when this is negative,
	/// but every navigation method indexes mItems with it directly.
	/// </summary>
	protected int mCurrentTabIndex          = 0;
	/// <summary>
	/// Last focused valid index; DisablePrv sends hover exit to it when focus moves on.
	/// </summary>
	protected int mPrvTabIdx                = 0;
	
	/// <summary>
	/// Grid settings, all -1 until set; mKartTabs is an index offset in front of the grid, and
	/// mRowSize and mColumnSize bound the row and column counters.
	/// </summary>
	protected int mMaxTab = -1, mMinTab = -1,
		          mKartTabs = -1, mRowSize = -1, mColumnSize = -1,
				  mTempCount = 1;
	
	protected UiItem mNoteClassic = null, mNoteRemote = null;
	
	/// <summary>
	/// Up and down input is ignored unless this is true and mSkipItems is positive.
	/// </summary>
	protected bool    mScrollAllFourDirections  = false;
	
	/// <summary>
	/// mSkipItems is the index stride between rows; mCurrentRow and mCurrentColumn are the grid
	/// position that ButtonUp and ButtonDown turn into an index.
	/// </summary>
	protected int     mSkipItems                = 0,
					  mCurrentRow               = 0,
					  mCurrentColumn            = 0;
	
	/// <summary>
	/// Set by every navigation method; while it is true, Update skips base.Update and the hover
	/// refresh until the cursor has moved far enough.
	/// </summary>
	protected bool    mCheckMouseMove           = false;
	
	protected Vector3 mOldCursorPos             = Vector3.zero;
	
	/// <summary>
	/// Compared with a squared distance, so 25 means the cursor must move more than 5 units.
	/// </summary>
	public 	 int _MouseSensitivity            = 25;
	
	protected UiItem  mLastHover                = null;
	
	public int pCurrentTabIndex 
	{
		get { return mCurrentTabIndex; }
		set { mCurrentTabIndex = value; }
	}
	
	/// <summary>
	/// Sorts mItems with mTabComparer once after base setup; all the index arithmetic below reads
	/// mItems in that order.
	/// </summary>
	public override void  Start ()
	{
		base.Start ();		
		mItems.Sort(mTabComparer);
	}
	
	/// <summary>
	/// Runs each time the menu is shown. It clears the mouse gate and sets mSkipItems to 0, so up
	/// and down stay off until a stride is set again. It then plays the BkgHeader VO one frame
	/// later and removes hover from every item.
	/// </summary>
	public virtual void  OnEnable ()
	{		
		mCheckMouseMove = false;
	    mSkipItems = 0;
		WiiCursorManager.pShowCursor = true;
        UiItem lBkg = this.FindItem("BkgHeader");
        if (lBkg != null)
            StartCoroutine(StartBGVO(lBkg));
        foreach (UiItem lItem in mItems)
            ProcessHoverExit(lItem);
	}
	
	public virtual void OnDisable()
	{	
        StopToolTipVO();
	}

    #region VO utilities
    IEnumerator StartDelayVO()
    {
		yield return 0;

        StopToolTipVO();
        mToolTipSndTimer = -1;
    }
    	
	/// <summary>
	/// Resumes one frame later, then stops tooltip VO and the VO_Pool channel before playing the
	/// header's tooltip sound.
	/// </summary>
	IEnumerator StartBGVO(UiItem inItem)
	{
		yield return 0;

		StopToolTipVO();
		SnChannel.StopPool("VO_Pool");
		OnToolTipSoundPlay(inItem);
	}
	#endregion
	
	public override void Update()
	{

        // While a controller error is shown, only the UiGenericDB instance keeps taking input.
        if (UiPauseMenu.pIsControllerError &&
            this != UiGenericDB.pInstance)
            return;

        if (!_Visible)
            return;

		#region DelayInput
		// Input is also held back while DelayInput's timer runs, and while a single controller is
		// waiting on an error.
		if (!DelayInput.HasTimeElapsed())
			return;
		if (WiiInputControl.pIsWaitError == true && WiiInputControl.pNbControllers == 1)
			return;
		#endregion
		
		#region CheckMouseMove
		bool lCanUpdate = true;
		if (mCheckMouseMove)
		{
			// In the editor the offset is measured from Input.mousePosition; on the device it is
			// replaced by the active controller's Wii pointer.
			Vector3 lMouseOffSet = mOldCursorPos - Input.mousePosition;
			lCanUpdate = lMouseOffSet.sqrMagnitude > this._MouseSensitivity;

            if (!Application.isEditor)
            {
                Vector3 lWiiCursorPos = Vector3.zero;
                lWiiCursorPos.x = WiiCursorManager.pCursorPos[mActiveControllNum].x;
                lWiiCursorPos.y = WiiCursorManager.pCursorPos[mActiveControllNum].y;
                lWiiCursorPos.z = 0;

                lCanUpdate = (mOldCursorPos - lWiiCursorPos).sqrMagnitude > this._MouseSensitivity;
            }

			// Once the cursor has moved far enough, the gate clears and stays clear until the next
			// navigation call sets it again.
			mCheckMouseMove = !lCanUpdate; // wait for mouse to stop moving
		}
		if (lCanUpdate)
		{
			base.Update();
			// On each frame that passes the gate, hover enter is sent again to the focused button,
			// which is also recorded in mLastHover.
			if (mCurrentTabIndex >= 0 && mItems[mCurrentTabIndex].GetType() == UiItemType.BUTTON)
 			{
				ProcessHoverEnter(mItems[mCurrentTabIndex]);
				mLastHover = mItems[mCurrentTabIndex];
			}
		}
		#endregion
		
 		if (_NotInteractive == true)
			return;			

		
		#region Mouse Controls
		// A hovered button with a tab index takes focus. The old focus gets hover exit unless it
		// is the same item, and the row and column are rebuilt from the tab, which is used as a
		// list index.
		if (mMouseOverItem != null && mMouseOverItem.GetType() == UiItemType.BUTTON && mMouseOverItem.GetTab() >= 0)
		{
			mPrvTabIdx = mCurrentTabIndex;
			if (mMouseOverItem != mItems[mPrvTabIdx])
				DisablePrv();
			mCurrentTabIndex = mMouseOverItem.GetTab();	
            SetMouseHoverRowColumn();
		}
		#endregion
                    
		
        #region BACK Button
        // mClickProcessedFrame stops a second action in a frame that already handled a click; back
        // ends Update whether or not a BtnBack item exists.
        if (mClickProcessedFrame != Time.frameCount &&
            WiiInputControl.WiiCheckForButtonDown(
                                                mActiveControllNum,
                                                WiiButton.BPro,
                                                WiiButton.B | WiiButton.B_Wait,
                                                WiiButton.B | WiiButton.B_Wait,
                                                KeyCode.B))
        {
            UiItem lItem = FindItem("BtnBack");
            if (lItem != null)
			{
                ProcessClicked(lItem);
				MarkInputProcessed();
            }
			return;
        }
		#endregion
		
		
		#region Controller Controls
	    // The last player's index, used only by the editor or multi-mouse branch.
	    int lNumPlayerID = PlayerManager.pNumPlayers - 1;
	    // On the device with a single pointer, input is read from the active controller according
	    // to its device type.
	    if (Application.isEditor == false && mMultiMouse == false)
		{
			int lControllerIndex = mActiveControllNum;


            // Drum, bonus bar and guitar devices take no menu input here.
            if (!Application.isEditor && 
                    (WiiInputControl.pRemote[lControllerIndex].deviceType == WiiDevType.LeadDrum ||
                     WiiInputControl.pRemote[lControllerIndex].deviceType == WiiDevType.BonusBar ||
                     WiiInputControl.pRemote[lControllerIndex].deviceType == WiiDevType.GuitarHero))
                return;
					
			if (WiiInputControl.pRemote[lControllerIndex].deviceType == WiiDevType.Remote)
			{
				// A on a remote clicks the focused item only when the pointer rests on no item.
				if (GetMouseOverItem() == null && 
					WiiInputControl.pRemote[lControllerIndex].GetButtonDown(WiiButton.A | WiiButton.A_Wait) && 
					mClickProcessedFrame != Time.frameCount)
				{
					if (IsValidButton(mItems[mCurrentTabIndex], false) == true)
					{
						ProcessClicked(mItems[mCurrentTabIndex]);
						MarkInputProcessed();
					}
				}
				else if (WiiInputControl.pRemote[lControllerIndex].GetButtonDown(mWiiPrevious))
				{
					if (CheckForValidItems())
						ButtonPrevious();			 
				}
				else if (WiiInputControl.pRemote[lControllerIndex].GetButtonDown(mWiiNext))
				{
					if (CheckForValidItems())	
						ButtonNext();
				}
				else if (WiiInputControl.pRemote[lControllerIndex].GetButtonDown(mWiiDown))
				{
					// Up and down only move when a row stride is set and four-way scrolling is on.
					if(mSkipItems > 0 && mScrollAllFourDirections)
					{
						if (CheckForValidItems())
							ButtonDown();
					}	
				}
				else if (WiiInputControl.pRemote[lControllerIndex].GetButtonDown(mWiiUp))
				{
					if(mSkipItems > 0 && mScrollAllFourDirections)
					{
						if (CheckForValidItems())
							ButtonUp();
					}
				}
				else if (WiiInputControl.pRemote[lControllerIndex].GetButtonDown(mWiiPlus))
				{
					ButtonPlus();
				}
				else if (WiiInputControl.pRemote[lControllerIndex].GetButtonDown(mWiiMinus))
				{
					ButtonMinus();
				}
			}
			else if (GetMouseOverItem() == null && WiiInputControl.pRemote[lControllerIndex].deviceType == WiiDevType.Classic)
			{
				WiiClassic lClassic = WiiInputControl.pRemote[lControllerIndex].classic;
				if (lClassic.GetButtonDown(WiiButton.APro)&& 
					mClickProcessedFrame != Time.frameCount)
				{
					if (IsValidButton(mItems[mCurrentTabIndex], false) == true)
					{
						ProcessClicked(mItems[mCurrentTabIndex]);
					}
				}
				else if (lClassic.GetButtonDown(mWiiClassicNext))
				{
					if (CheckForValidItems())
						ButtonNext();
				}
				else if (lClassic.GetButtonDown(mWiiClassicPrevious))
				{
					if (CheckForValidItems())
						ButtonPrevious();
				}
				else if (lClassic.GetButtonDown(mWiiClassicUp))
				{
					if(mSkipItems > 0 && mScrollAllFourDirections)
					{
						if (CheckForValidItems())
							ButtonUp();
					}
				}
				else if (lClassic.GetButtonDown(mWiiClassicDown))
				{
					if(mSkipItems > 0 && mScrollAllFourDirections)
					{
						if (CheckForValidItems())
							ButtonDown();
					}
				}
				else if (lClassic.GetButtonDown(mWiiClassicPlus))
				{
					ButtonPlus();
				}
				else if (lClassic.GetButtonDown(mWiiClassicMinus))
				{
					ButtonMinus();
				}
			}
			else if (GetMouseOverItem() == null && 
				WiiInputControl.pRemote[lControllerIndex].GetButtonDown(WiiButton.A | WiiButton.A_Wait) && 
				mClickProcessedFrame != Time.frameCount)
			{
				if (IsValidButton(mItems[mCurrentTabIndex], false) == true)
				{
					ProcessClicked(mItems[mCurrentTabIndex]);
					MarkInputProcessed();
				}
			}
			else if (WiiInputControl.pRemote[lControllerIndex].GetButtonDown(mWiiPrevious))
			{
				if (CheckForValidItems())
					ButtonPrevious();			 
			}
			else if (WiiInputControl.pRemote[lControllerIndex].GetButtonDown(mWiiNext))
			{
				if (CheckForValidItems())	
					ButtonNext();
			}
			else if (WiiInputControl.pRemote[lControllerIndex].GetButtonDown(mWiiUp))
			{
				if(mSkipItems > 0 && mScrollAllFourDirections)
				{
					if (CheckForValidItems())
						ButtonUp();
				}	
			}
			else if (WiiInputControl.pRemote[lControllerIndex].GetButtonDown(mWiiDown))
			{
				if(mSkipItems > 0 && mScrollAllFourDirections)
				{
					if (CheckForValidItems())
						ButtonDown();
				}	
			}
			else if (WiiInputControl.pRemote[lControllerIndex].GetButtonDown(mWiiPlus))
			{
				ButtonPlus();
			}
			else if (WiiInputControl.pRemote[lControllerIndex].GetButtonDown(mWiiMinus))
			{
				ButtonMinus();
			}
		}
		else
        {
			// In the editor or with several pointers, each direction checks the Classic button,
			// the remote button and the key together for the last player.
			if (WiiInputControl.WiiCheckForButtonDown(
                                                    lNumPlayerID, 
                                                    this.mWiiClassicNext, 
                                                    this.mWiiNext, 
                                                    this.mKeyNext))
			{
				if (CheckForValidItems())
					ButtonNext();
			}
			else if (WiiInputControl.WiiCheckForButtonDown(
                                                    lNumPlayerID, 
                                                    this.mWiiClassicPrevious, 
                                                    this.mWiiPrevious,
                                                    this.mKeyPrevious))
			{	
				if (CheckForValidItems())
					ButtonPrevious();
			}
			else if (WiiInputControl.WiiCheckForButtonDown(
                                                    lNumPlayerID, 
                                                    this.mWiiClassicUp, 
                                                    this.mWiiUp,
                                                    this.mKeyUp))
			{
				if(mSkipItems > 0 && mScrollAllFourDirections)
				{
					if (CheckForValidItems())
						ButtonUp();
				}
			}
			else if (WiiInputControl.WiiCheckForButtonDown(
                                                    lNumPlayerID,  
                                                    this.mWiiClassicDown, 
                                                    this.mWiiDown,
                                                    this.mKeyDown))
			{
				if(mSkipItems > 0 && mScrollAllFourDirections)
				{
					if (CheckForValidItems())
						ButtonDown();
				}
			}
			else if (WiiInputControl.WiiCheckForButtonDown(
                                                    lNumPlayerID, 
                                                    this.mWiiClassicPlus,
                                                    this.mWiiPlus, 
                                                    this.mKeyPlus))
			{
				ButtonPlus();
			}
			else if (WiiInputControl.WiiCheckForButtonDown(
                                                    lNumPlayerID, 
                                                    this.mWiiClassicMinus,
                                                    this.mWiiMinus, 
                                                    this.mKeyMinus))
			{
				ButtonMinus();
			}
			// Confirm sits outside the direction chain, so it can fire in the same frame as a move
			// and then acts on the newly focused item.
			if (GetMouseOverItem() == null && 
				WiiInputControl.WiiCheckForButtonDown(
                                        lNumPlayerID, 
                                        WiiButton.APro,
                                        WiiButton.A,
                                        KeyCode.A))
			{
				if (IsValidButton(mItems[mCurrentTabIndex], false) == true)
				{
					ProcessClicked(mItems[mCurrentTabIndex]);
					MarkInputProcessed();
				}
			}
		}
		#endregion

		// Saved here so the next frame's mouse gate measures movement since this frame.
		if (Application.isEditor)
		{
			mOldCursorPos = Input.mousePosition;
		}
		else
		{
			mOldCursorPos.x = WiiCursorManager.pCursorPos[mActiveControllNum].x;
			mOldCursorPos.y = WiiCursorManager.pCursorPos[mActiveControllNum].y;
			mOldCursorPos.z = 0;
		}
		
	}
	 
	/// <summary>
	/// Moves focus forward. It clears mouse hover, keeps the current index if it is valid, and
	/// advances the index and the column together. It wraps at the end of mItems and recurses past
	/// invalid items, then moves hover from the previous item to the new one.
	/// </summary>
	public virtual void ButtonNext()
	{
		mCheckMouseMove = true;
		if (mMouseOverItem != null)
			ProcessHoverExit(mMouseOverItem);
		SetMouseOverItem(null);
		
		if(IsValidButton(mItems[mCurrentTabIndex], false) == true)
			mPrvTabIdx = mCurrentTabIndex;
		
		// With mMaxTab equal to 18, indices 5, 11 and 17 jump to mKartTabs instead of the next
		// index.
		if (mMaxTab == 18)
		{
			if (mCurrentTabIndex == 5 || mCurrentTabIndex == 11 || mCurrentTabIndex == 17)
				mCurrentTabIndex = mKartTabs;
			else
				mCurrentTabIndex++;
		}
		else
			mCurrentTabIndex++;
		
		// The column follows the index so that a later ButtonUp or ButtonDown starts from here;
		// SetColumn carries overflow into the row.
		mCurrentColumn++;		
		SetColumn();
		
		// With 10 items, index 10 wraps to 0.
		if (mCurrentTabIndex >= mItems.Count)
			mCurrentTabIndex = 0;
		
		UiItem lCurrTab = mItems[mCurrentTabIndex];

		// Update calls this only after CheckForValidItems has found an item that passes the same
		// check, so the recursion steps on toward one.
		if(IsValidButton(lCurrTab, true) == false)
		{
			ButtonNext();
			return;
		}
		
		DisablePrv();
		ProcessHoverEnter(lCurrTab);
	}
	
	/// <summary>
	/// Mirror of ButtonNext: the index and column step back, and index -1 wraps to the last item.
	/// </summary>
	public virtual void ButtonPrevious()
	{
		mCheckMouseMove = true;
		if (mMouseOverItem != null)
			ProcessHoverExit(mMouseOverItem);
		SetMouseOverItem(null);
		
		if(IsValidButton(mItems[mCurrentTabIndex], false) == true)
			mPrvTabIdx = mCurrentTabIndex;
		mCurrentTabIndex --;
		
		mCurrentColumn--;
		SetColumn();
		
		if (mCurrentTabIndex < 0)	
			mCurrentTabIndex = mItems.Count - 1;

		
		UiItem lCurrTab = mItems[mCurrentTabIndex];
		if(IsValidButton(lCurrTab, true) == false)
		{
			ButtonPrevious();
			return;
		}
		DisablePrv();
		ProcessHoverEnter(lCurrTab);
	}
	
	/// <summary>
	/// True when at least one item passes IsValidButton with the highlight flag set; Update checks
	/// this before each recursive move.
	/// </summary>
	bool CheckForValidItems()
	{
		int lValidCount = 0;
	
		foreach(UiItem lItem in mItems)
		{
			if(IsValidButton(lItem, true))
				lValidCount ++;
		}
		
		if(lValidCount == 0)
			return false;
		return true;
	}
	
	
	/// <summary>
	/// Here inCheckForHL is not used: an item counts when it is an enabled, visible, interactive
	/// button.
	/// </summary>
	public virtual bool IsValidButton(UiItem inItem, bool inCheckForHL)
	{
		return !inItem.IsDisabled() && inItem.GetType() == UiItemType.BUTTON &&
			   inItem.IsVisible() == true && inItem.IsInteractive() == true;
	}
	
	/// <summary>
	/// Callers set mPrvTabIdx before changing mCurrentTabIndex, so this clears hover from the item
	/// being left.
	/// </summary>
	public virtual void DisablePrv()
	{
		UiItem lPrvTab = mItems[mPrvTabIdx];	
		ProcessHoverExit(lPrvTab);
	}
	
	
	/// <summary>
	/// Sets the key configuration.
	/// </summary>
	/// <param name='inHorizontal'>
	/// In horizontal. set true for Horizontal Next-Previous Keys,<br/>
	/// false for Vertical Next-Previous Keys.
	/// </param>
	public void SetKeyConfig( bool inHorizontal )
	{
		// Horizontal mode restores every binding, but Plus and Minus on the keyboard become L and
		// K instead of the field defaults.
		if (inHorizontal)
		{
			mWiiNext                = WiiButton.DPadRight;
			mWiiPrevious            = WiiButton.DPadLeft;
			mWiiDown                = WiiButton.DPadDown;
			mWiiUp                  = WiiButton.DPadUp;
			mWiiPlus                = WiiButton.Plus;
			mWiiMinus               = WiiButton.Minus;
            
			mKeyNext                = KeyCode.RightArrow;
			mKeyPrevious            = KeyCode.LeftArrow;
			mKeyUp                  = KeyCode.UpArrow;
			mKeyDown                = KeyCode.DownArrow;
			mKeyPlus                = KeyCode.L;
			mKeyMinus               = KeyCode.K;

			mWiiClassicNext         = WiiButton.ARight;
			mWiiClassicPrevious     = WiiButton.ClassicLeft;
			mWiiClassicUp           = WiiButton.ClassicUp;
			mWiiClassicDown         = WiiButton.ClassicDown;
			mWiiClassicPlus         = WiiButton.PlusClassic;
			mWiiClassicMinus        = WiiButton.Minus;
		}
		else
		{
			// Vertical mode changes only Next and Previous; up, down, plus and minus keep their
			// current bindings.
			mWiiNext                = WiiButton.DPadDown;
			mWiiPrevious            = WiiButton.DPadUp;
            
			mKeyNext                = KeyCode.DownArrow;
			mKeyPrevious            = KeyCode.UpArrow;

			mWiiClassicNext          = WiiButton.ClassicDown;
			mWiiClassicPrevious      = WiiButton.ClassicUp;
		}
	}
	    
	/// <summary>
	/// Checks the type of the controller attached and show approprite note.
	/// </summary>
	/// <remarks> Needs to be first called after mNoteClassic & mNoteRemote are set.</remarks>
	public virtual void CheckControllerType()
	{
        // The editor always shows the remote note.
        if (Application.isEditor)
        {
            mNoteRemote.SetVisibility(true);
            mNoteClassic.SetVisibility(false);
            return;
        }
		int lControllerIndex = this.mActiveControllNum;
		// An active index outside the connected controller count falls back to controller 0.
		if (lControllerIndex < 0 || lControllerIndex >= WiiInputControl.pNbControllers)
			lControllerIndex = 0;
		
		if ((WiiDevType)WiiInputControl.mInputDevTypeInfo[lControllerIndex].pValue == WiiDevType.CLASSIC)
		{
			mNoteRemote.SetVisibility(false);
			mNoteClassic.SetVisibility(true);
		}
		else
		{
			mNoteRemote.SetVisibility(true);
			mNoteClassic.SetVisibility(false);
		}
	}
	
	#region LayoutKey (ButtonUp,ButtonDown,ButtonPlus,ButtonMinus)
	
	/// <summary>
	/// Moves focus one row down; the index is row times mSkipItems plus column plus mKartTabs. With
	/// mRowSize 3, mSkipItems 6 and mKartTabs 0, row 1 column 2 becomes row 2, giving index 14.
	/// </summary>
	public virtual void ButtonDown()
	{
		mCheckMouseMove = true;
		if (mMouseOverItem != null)
			ProcessHoverExit(mMouseOverItem);
		SetMouseOverItem(null);
		
		if(IsValidButton(mItems[mCurrentTabIndex], false) == true)
			mPrvTabIdx = mCurrentTabIndex;
		mCurrentRow ++;
		
		SetRow();
		
		mCurrentTabIndex = mCurrentRow*mSkipItems + mCurrentColumn + mKartTabs;

		// A computed index past the end of the list resets to 0.
		if (mCurrentTabIndex >= mItems.Count)
			mCurrentTabIndex = 0;

		UiItem lCurrTab = mItems[mCurrentTabIndex];

		// An invalid target makes it retry one more row down.
		if(IsValidButton(lCurrTab, true) == false)
		{
			ButtonDown();
			return;
		}
		DisablePrv();
		ProcessHoverEnter(lCurrTab);
	}
	
	/// <summary>
	/// Moves focus one row up with the same formula. From row 0 column 2 with mRowSize 3, SetRow
	/// gives row 2 column 1, so with mSkipItems 6 and mKartTabs 0 the index is 13.
	/// </summary>
	public virtual void ButtonUp()
	{
		mCheckMouseMove = true;
		if (mMouseOverItem != null)
			ProcessHoverExit(mMouseOverItem);
		SetMouseOverItem(null);
		
		if(IsValidButton(mItems[mCurrentTabIndex], false) == true)
			mPrvTabIdx = mCurrentTabIndex;
		mCurrentRow --;
		
		SetRow();
		
		if (mCurrentTabIndex < 0)	
			mCurrentTabIndex = mItems.Count-1;

		mCurrentTabIndex = mCurrentRow*mSkipItems + mCurrentColumn + mKartTabs;

		UiItem lCurrTab = mItems[mCurrentTabIndex];
		if (IsValidButton(lCurrTab, true) == false)
		{
			ButtonUp();
			return;
		}
		DisablePrv();
		ProcessHoverEnter(lCurrTab);
	}
	
	/// <summary>
	/// Empty hooks for the Plus and Minus presses; overrides supply their behaviour.
	/// </summary>
	public virtual void ButtonPlus()
	{		
	}
	
	public virtual void ButtonMinus()
	{	
	}
	
	
	/// <summary>
	/// Wraps the column into 0 to mColumnSize-1 and carries into the row. With mColumnSize 6 and
	/// mRowSize 3, column 6 on row 2 becomes column 0 on row 0.
	/// </summary>
	void SetColumn()
	{
		if (mCurrentColumn < 0)
		{
			mCurrentColumn = mColumnSize-1;
			mCurrentRow--;
			
			if (mCurrentRow < 0)
				mCurrentRow = mRowSize-1;
		}
		else if (mCurrentColumn >= mColumnSize)
		{
			mCurrentColumn = 0;
			mCurrentRow++;
			
			if (mCurrentRow >= mRowSize)
				mCurrentRow = 0;
		}
		
	}
	/// <summary>
	/// Wraps the row and carries into the column. With mRowSize 3, row 3 in column 1 becomes row 0
	/// in column 2.
	/// </summary>
	void SetRow()
	{		
		if (mCurrentRow < 0)
		{
			mCurrentRow = mRowSize-1;
			mCurrentColumn--;
			
			if (mCurrentColumn < 0)
				mCurrentColumn = mColumnSize-1;
		}
		else if (mCurrentRow >= mRowSize)
		{
			mCurrentRow = 0;
			mCurrentColumn++;
			
			if (mCurrentColumn >= mColumnSize)
				mCurrentColumn = 0;
		}
	}
	
	/// <summary>
	/// Rebuilds the grid position from a hovered index, so that pad moves continue from where the
	/// mouse left focus.
	/// </summary>
	void SetMouseHoverRowColumn()
	{
		int lCurrentTab = mCurrentTabIndex;
		// The column comes from the index after mKartTabs is removed. With mColumnSize 6,
		// mSkipItems 6 and mKartTabs 0, index 15 gives column 3 and row 2.
		mCurrentColumn = (lCurrentTab - mKartTabs)%mColumnSize;
		
		if(lCurrentTab%mRowSize == 0)
		{
			lCurrentTab -= mKartTabs;
			mCurrentRow = lCurrentTab/mSkipItems;
		}
		else
		{
			lCurrentTab -= mKartTabs;
			mCurrentRow = (int)Mathf.Floor((float)lCurrentTab/(float)mSkipItems);
		}
	}
	
	#endregion
	
	
}
