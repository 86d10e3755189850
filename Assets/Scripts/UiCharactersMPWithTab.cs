/*
 * A multiplayer character-select screen where each human player moves a highlight over a 4x4 grid
 * of menu items with a pointer or the d-pad. The character on the hovered button is shown at that
 * player's position, registered with PlayerManager and named in the player's text, and A/B mark
 * the player ready or not ready. Per-player state lives in mPlayerTabInfo, while mCurrentTabIndex
 * is one shared working index that each navigation method loads from a player's entry, moves,
 * checks with IsValidButton and writes back. WiiCheckButtonDown must run before ButtonNext,
 * ButtonA and the others, because it fills mActiveControllersNum with the controllers that pressed
 * the button this frame. Once every player is ready, a coroutine clicks BtnOkay to move to kart
 * selection, and BtnBack returns to the player-count screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UiCharactersMPWithTab : UiInterface
{
	#region PUBLIC_MEMBER
	/// <summary>
	/// Both go on the shared character plane: the first when this screen is enabled, the second
	/// when moving on to kart selection.
	/// </summary>
	public Material _MatCharacterSelectMP, _MatKartSelectMP;
	/// <summary>
	/// Returns the model array itself, indexed by character index, not only the models currently
	/// chosen.
	/// </summary>
	public GameObject[] pSelectedCharacters{get{return _Characters;}}
	
	/// <summary>
	/// Returns -1 while the player has no character.
	/// </summary>
	public int GetSlectedCharIdx(int inPlayerNum)
	{
		return mPlayerTabInfo[inPlayerNum].mSelectedCharIdx;
	}
	/// <summary>
	/// The player must already have a character; with -1 the array index throws.
	/// </summary>
	public Transform GetPlayerCharTransform(int inPlayerNum)
	{
		return _Characters[mPlayerTabInfo[inPlayerNum].mSelectedCharIdx].transform;
	}
	#endregion
	
	#region PRIVATE_MEMBER
	/// <summary>
	/// The grid is 4 by 4, so NUM_ROW*NUM_COL-1 = 15 is the last tab. It serves as the wrap target
	/// and as the threshold below which a player's stored tab is reloaded.
	/// </summary>
	private const int NUM_ROW = 4;
	private const int NUM_COL = 4;
	
	/// <summary>
	/// The classic controller uses one button per action, with the remote masks kept separately so
	/// that WiiCheckButtonDown can pick by device type. REMOTE_ERROR_BACK is the mask tested while
	/// an error is shown.
	/// </summary>
	private const WiiButton CLASSIC_BACK		= WiiButton.ClassicB;
	private const WiiButton REMOTE_BACK			= WiiButton.B | WiiButton.One;
	private const WiiButton REMOTE_ERROR_BACK	= WiiButton.B;
	private const WiiButton CLASSIC_NEXT		= WiiButton.ClassicRight;
	private const WiiButton REMOTE_NEXT			= WiiButton.Right;
	private const WiiButton CLASSIC_PREVIOUS	= WiiButton.ClassicLeft;
	private const WiiButton REMOTE_PREVIOUS		= WiiButton.Left;
	private const WiiButton CLASSIC_UP			= WiiButton.ClassicUp;
	private const WiiButton REMOTE_UP			= WiiButton.Up;
	private const WiiButton CLASSIC_DOWN		= WiiButton.ClassicDown;
	private const WiiButton REMOTE_DOWN			= WiiButton.Down;
	private const WiiButton CLASSIC_ACCEPT		= WiiButton.ClassicA;
	private const WiiButton REMOTE_ACCEPT		= WiiButton.A | WiiButton.Two;
	
	/// <summary>
	/// A controller whose type is any of the last three is skipped when polling buttons.
	/// </summary>
	private const WiiDevType DEV_CLASSIC		= WiiDevType.CLASSIC;
	private const WiiDevType DEV_UNSUPPORTED	= WiiDevType.NotSupported;
	private const WiiDevType DEV_NOT_FOUND		= WiiDevType.NOCONTROLLER;
	private const WiiDevType DEV_UNKNOWN		= WiiDevType.UNKNOWN;
	
	/// <summary>
	/// Indexed by the Characters enum value, because CharacterVisibility casts the index to
	/// Characters, so the array order must follow the enum.
	/// </summary>
	public GameObject[] _Characters = new GameObject[7];
	/// <summary>
	/// One texture per player slot, read by OnGUI at the player number.
	/// </summary>
	public Texture2D[] _HighLightTex;
	
	/// <summary>
	/// Where each player's chosen model is placed; all four entries are the origin, so every
	/// player's model gets the same local position.
	/// </summary>
	private Vector3[] mPosition = new Vector3[GameManager.MAX_HUMAN_PLAYERS]{new Vector3(0,0,0),new Vector3(0,0,0),new Vector3(0,0,0),new Vector3(0,0,0)};
	/// <summary>
	/// mNexTabIdx is the player's current highlighted tab: -1 means none, and values of 15 or more
	/// (including int.MaxValue after a rejected move) are not reloaded, so the move continues from
	/// whatever mCurrentTabIndex already holds. mPrvTabIdx is the tab DisablePrv un-highlights, and
	/// mOldCursorPos is the pointer position from the previous frame.
	/// </summary>
	private class PlayerTabInfo
	{
		public int mNexTabIdx = -1;
		public int mPrvTabIdx = -1;
		public int mSelectedCharIdx = -1;			//Selected Character
		public Vector3 mOldCursorPos = Vector3.zero;		
	}
	
	/// <summary>
	/// Entries stay null until OnEnable creates them.
	/// </summary>
	private PlayerTabInfo[] mPlayerTabInfo = new PlayerTabInfo[GameManager.MAX_HUMAN_PLAYERS];
	
	
	private UiItem[] mShowCharacterReadyText = new UiItem[GameManager.MAX_HUMAN_PLAYERS];
	private UiItem[] mTxtPlayer = new UiItem[GameManager.MAX_HUMAN_PLAYERS];
	private UiItem[] mNoCharacter = new UiItem[2];
	/// <summary>
	/// mAllPlayersReady latches once every player is ready and blocks further ready changes until
	/// OnEnable clears it.
	/// </summary>
	private bool[] mCharacterReady = new bool[GameManager.MAX_HUMAN_PLAYERS];
	private bool mAllPlayersReady = false;
	
	/// <summary>
	/// Scratch value parsed from a button name; every parse overwrites it.
	/// </summary>
	private int mCharacterIndex = -1;	
	/// <summary>
	/// Shared by all players, so it is only meaningful between loading a player's tab and writing
	/// it back.
	/// </summary>
	private int mCurrentTabIndex = 0;	
	/// <summary>
	/// For each slot this is -1 unless that controller pressed the tested button in the latest
	/// WiiCheckButtonDown call. Otherwise it holds the controller's own index, or 1 for the active
	/// controller in the editor.
	/// </summary>
	private int[] mActiveControllersNum = new int[GameManager.MAX_HUMAN_PLAYERS]{-1,-1,-1,-1};
	
	#endregion
	
	#region UNITY_CALLBACKS
	// Use this for initialization
	public override void Awake ()
	{
		base.Awake();
		// Sorting with mTabComparer is what lets the code use a tab number (GetTab, mNexTabIdx,
		// mSelectedCharIdx) directly as an index into mItems.
		mItems.Sort(mTabComparer);
	}
	public override void Start ()
	{
		base.Start();
	}
	
	// Process Clicked Event
	public override void ProcessClicked (UiItem item)
	{
		base.ProcessClicked(item);
		
		string lName = item.GetName();
		
        // While an error is shown, only BtnBack is handled.
        if (mIsError && lName != "BtnBack")
        {
            return;
        }
        
        if (lName == "BtnBack") 
		{						
			// Going back clears every slot's selection, so the next OnEnable assigns fresh
			// characters through DisplayInitialCharacter. The shared plane is then returned to its
			// default transform and hidden.
			SetCharactersInvisible();
			
			for(int i=0;i<mPlayerTabInfo.Length;i++)
			{
				mPlayerTabInfo[i].mSelectedCharIdx 	= -1;
				mPlayerTabInfo[i].mNexTabIdx 		= -1;
				mPlayerTabInfo[i].mPrvTabIdx		= -1;
				mPlayerTabInfo[i].mSelectedCharIdx	= -1;
			}
			
			UiProfiles.mCharacterPlane.transform.localPosition 	= new Vector3(-0.4f,3.15f,11.9f);
			UiProfiles.mCharacterPlane.transform.localScale = new Vector3(0.29f,0.1f,0.17f);
			UiProfiles.mCharacterPlane.active = false;
			
            this.enabled = false;
            UiMainMenu.pInstance.pUiNumberOfPlayers.Show(true);
            UiMainMenu.pInstance.pUiNumberOfPlayers.enabled = true;
            UiMainMenu.PlayAdvanceMenuSound(false);
        } 
		else if (lName == "BtnOkay")
		{
			SetCharactersInvisible();
			// The plane stays active and switches to the kart material for the next screen.
			UiProfiles.mCharacterPlane.renderer.material = _MatKartSelectMP;
			
		    this.enabled = false;			
		    UiMainMenu.pInstance.pUiKartsMP.Show(true);
		    UiMainMenu.pInstance.pUiKartsMP.enabled = true;
		    UiMainMenu.PlayAdvanceMenuSound(true);
		}		
		else
		{
			// Any other item name is read as a character index; when parsing fails, TryParse
			// writes 0.
			int.TryParse(lName,out mCharacterIndex);
			
			// A character that another player already holds cannot be taken. The loop skips the
			// clicking player's own slot and stops at the first match, so the flag ends true only
			// if some other slot holds the character.
			bool lCheckHasSameChar = false;
			
			for(int i=0;i<mPlayerTabInfo.Length;i++)
			{
				if(i==mActiveControllNum)
					continue;
				
				lCheckHasSameChar	= mPlayerTabInfo[i].mSelectedCharIdx == mCharacterIndex;
			
				if(lCheckHasSameChar)
					break;
			}
			
			if(lCheckHasSameChar == false)
				CharacterVisibility(mCharacterIndex,mActiveControllNum);
		}
	}
	
    /// <summary>
    /// On a player's first selection the model is simply shown. After that, the old model is hidden
    /// and the new one is shown, placed, scaled and registered, and its enum name becomes the
    /// player's label (for example DARK_KNIGHT shows as "DARK KNIGHT").
    /// </summary>
    private void CharacterVisibility(int inCharIdx,int inPlayerIdx)
    {
		PlayerTabInfo lPTInfo 		= mPlayerTabInfo[inPlayerIdx];
		
		if(lPTInfo.mSelectedCharIdx == -1)
		{
	        _Characters[inCharIdx].SetActiveRecursively(true);
			lPTInfo.mSelectedCharIdx 	= inCharIdx;
		}
		
		// Indices above 16 stop after the first-use step, so they are never positioned or
		// registered.
		if(inCharIdx > 16)
		{
			return;
		}
		
		// On first use this equals inCharIdx, so the same model is hidden and immediately shown
		// again.
		int lActCharIdx 		= lPTInfo.mSelectedCharIdx;
	    _Characters[lActCharIdx].SetActiveRecursively(false);
		lPTInfo.mSelectedCharIdx 	= inCharIdx;
        _Characters[inCharIdx].SetActiveRecursively(true);		
		_Characters[inCharIdx].transform.localPosition 	= mPosition[inPlayerIdx];
		_Characters[inCharIdx].transform.localScale 		= new Vector3(0.35f,0.35f,0.35f);
		
        PlayerManager.pInstance.SetPlayerCharacter(inPlayerIdx,(Characters)inCharIdx);
		
        string lName = ((Characters)inCharIdx).ToString();
        lName = lName.Replace("_", " ");
        
        mTxtPlayer[inPlayerIdx].SetText(lName);
    }
	
    /// <summary>
    /// Hides every model and puts each back at one common position and a 0.65 scale, undoing the
    /// per-player placement. It runs on back, on okay and whenever the screen is disabled.
    /// </summary>
    private void SetCharactersInvisible()
    {
        foreach (GameObject lCharacter in _Characters) {
            lCharacter.SetActiveRecursively(false);
            lCharacter.transform.localPosition	= new Vector3(0.52f,-1.25f,-1.39f);
            lCharacter.transform.localScale 	= new Vector3(0.65f,0.65f,0.65f);
        }
    }
	
	// Update is called once per frame
	public override void Update ()
	{
		base.CheckControllerError();	
		WiiCursorManager.pControllerInFocus	= -1;	
		// Nothing is handled until the input delay has passed, or in a frame where a click was
		// already processed.
		if (!DelayInput.HasTimeElapsed() || mClickProcessedFrame == Time.frameCount)
		{
			return;
		}
		
        if (!UiGenericDB.pInstance.enabled && 
			WiiInputControl.WiiCheckForButtonDown(mActiveControllNum,CLASSIC_BACK,REMOTE_BACK,REMOTE_BACK,KeyCode.B))
		{
		    ButtonB();
        }
		
        // Only controller 0 can dismiss an error.
        if (mIsError && WiiInputControl.WiiCheckForButtonDown(0,CLASSIC_BACK,REMOTE_ERROR_BACK,KeyCode.B))
		{
            ProcessClicked(FindItem("BtnBack"));
        }

        if (mIsError || UiGenericDB.pInstance.enabled)
		{		
            return;
        }      		
		
		// In the editor there is one mouse, so N and P switch which player it drives, bounded by 0
		// and pNumPlayers-1.
		if(Application.isEditor)
		{
			if(mActiveControllNum < (PlayerManager.pNumPlayers-1)
				&& Input.GetKeyUp(KeyCode.N))//inButton is Next Button
			{
				mActiveControllNum++;
			}
			else if(mActiveControllNum > 0 && Input.GetKeyUp(KeyCode.P))//inButton is Previous Button
			{
				mActiveControllNum--;				
			}
		}
		
		// Pointer hover is applied before d-pad input, so a d-pad press in the same frame wins.
		SetCorrectTabIdx();

		// A d-pad move disables that player's pointer. It is re-enabled here once the pointer has
		// moved by a squared distance over 150 since last frame: for example, 10 pixels across and
		// 8 down gives 100+64 = 164, which re-enables it. Ready players keep their pointer
		// disabled.
		for(int i=0;i<mPlayerTabInfo.Length;i++)
		{
			if(pControllerDisable[i] == false)
				continue;
			
			Vector3 lCursorPos = Vector3.zero;
			
			if(Application.isEditor)
    			lCursorPos = Input.mousePosition;			
			else
			{    			
				lCursorPos.x 	= WiiCursorManager.pCursorPos[i].x;
				lCursorPos.y 	= WiiCursorManager.pCursorPos[i].y;
				lCursorPos.z	= 0;
			}			
			
			if(mCharacterReady[i] == false)
				pControllerDisable[i] = ((mPlayerTabInfo[i].mOldCursorPos -lCursorPos).sqrMagnitude <= 150);
		}
				
        if (_NotInteractive)
            return;
		
		base.Update();
		
		int lNumPlayer = PlayerManager.pNumPlayers;
		
		// The else-if chain handles at most one action per frame, in the order next, previous, up,
		// down, A, B. Only the first pNumPlayers controllers are polled.
		if (WiiCheckButtonDown(lNumPlayer,CLASSIC_NEXT,REMOTE_NEXT,KeyCode.RightArrow))//inButton is Next Button
		{
			ButtonNext();
		}		
		else if(WiiCheckButtonDown(lNumPlayer,CLASSIC_PREVIOUS,REMOTE_PREVIOUS,KeyCode.LeftArrow))//inButton is Previous Button
		{
			ButtonPrevious();
		}		
		else if(WiiCheckButtonDown(lNumPlayer,CLASSIC_UP,REMOTE_UP,KeyCode.UpArrow))//inButton is Up Button
		{			
			ButtonUp();
		}		
		else if(WiiCheckButtonDown(lNumPlayer,CLASSIC_DOWN,REMOTE_DOWN,KeyCode.DownArrow))//inButton is Down Button
		{
			ButtonDown();
		}           
		else if(WiiCheckButtonDown(lNumPlayer,CLASSIC_ACCEPT,REMOTE_ACCEPT,KeyCode.T))//inButton is A Button
		{
			ButtonA();
		}
        else if(WiiCheckButtonDown(lNumPlayer,CLASSIC_BACK,REMOTE_BACK,KeyCode.Y))//inButton is B Button
		{
			ButtonB();
		}
		
		// Recorded after handling, so that the next frame's movement test compares against this
		// frame's pointer.
		for(int i=0;i<mPlayerTabInfo.Length;i++)
		{
			if(Application.isEditor == false)
			{
				mPlayerTabInfo[i].mOldCursorPos.x 	= WiiCursorManager.pCursorPos[i].x;
				mPlayerTabInfo[i].mOldCursorPos.y 	= WiiCursorManager.pCursorPos[i].y;
				mPlayerTabInfo[i].mOldCursorPos.z	= 0;
			}
			else
				mPlayerTabInfo[i].mOldCursorPos = Input.mousePosition;
		}
	}
	
	/// <summary>
	/// Moves each pressing, not-ready player one tab forward. If IsValidButton rejects the target,
	/// mNexTabIdx becomes int.MaxValue and the same player is retried; because that value is not
	/// reloaded, the retry advances from the rejected tab.
	/// </summary>
	public void ButtonNext()
	{
		for(int lNumPlayers=0;lNumPlayers<mActiveControllersNum.Length;lNumPlayers++)
		{
			if(mActiveControllersNum[lNumPlayers]==-1 || mCharacterReady[lNumPlayers])
			{
				UtDebug.LogError("XXXXXXXX ButtonNext Distable: "+lNumPlayers +" CtrlNum: "+mActiveControllersNum[lNumPlayers]+" RED: "+mCharacterReady[lNumPlayers]);
				continue;				
			}
			
			if(mCharacterReady[mActiveControllersNum[lNumPlayers]])
				continue;
			
			PlayerTabInfo lPTInfo = mPlayerTabInfo[lNumPlayers];
			
			if(lPTInfo.mNexTabIdx < (NUM_ROW*NUM_COL-1)) //check current Player TabIndex data avaliable? if not avaliable use default.
				mCurrentTabIndex = lPTInfo.mNexTabIdx;
			
			if(lPTInfo.mNexTabIdx == -1)
				mCurrentTabIndex = 0;

			pControllerDisable[lNumPlayers] = true;			
			
			// Without checking other players, this confirms the current tab is a usable button
			// before remembering it as the one to un-highlight.
			if(IsValidButton(lNumPlayers,false,true,1))
				lPTInfo.mPrvTabIdx = mCurrentTabIndex;
			
			mCurrentTabIndex++;
			
			// Passing the last item wraps to tab 0.
			if(mCurrentTabIndex >= mItems.Count)
			{
				mCurrentTabIndex 		= 0;
				lPTInfo.mNexTabIdx	 	= NUM_ROW*NUM_COL-1;
			}
			
			if(IsValidButton(lNumPlayers,true,true,1) == false)
			{
				lPTInfo.mNexTabIdx 			= int.MaxValue;
				lNumPlayers-- ;
				continue;
			}
			
			// Order matters here: un-highlight the old tab, hover the new one, then show its
			// character.
			UiItem lCurItem = mItems[mCurrentTabIndex];
			DisablePrv(lNumPlayers);
			ProcessHoverEnter(lCurItem);
			ShowValidChar(lNumPlayers);
			
			lPTInfo.mNexTabIdx	= mCurrentTabIndex;			
		}
	}
	
	/// <summary>
	/// Mirrors ButtonNext one tab backward, wrapping from tab 0 to the last item.
	/// </summary>
	public void ButtonPrevious()
	{
		for(int lNumPlayers=0;lNumPlayers<mActiveControllersNum.Length;lNumPlayers++)
		{						
			if(mActiveControllersNum[lNumPlayers]==-1 || mCharacterReady[lNumPlayers])
				continue;
			
			if(mCharacterReady[mActiveControllersNum[lNumPlayers]])
				continue;
			
			PlayerTabInfo lPTInfo 	= mPlayerTabInfo[lNumPlayers];
			
			if(lPTInfo.mNexTabIdx < (NUM_ROW*NUM_COL-1)) //check current Player TabIndex data avaliable? if not avaliable use default.
				mCurrentTabIndex 	= lPTInfo.mNexTabIdx;
			
			if(lPTInfo.mNexTabIdx == -1)
				mCurrentTabIndex = 0;
			
			pControllerDisable[lNumPlayers] = true;			
			
			if(IsValidButton(lNumPlayers,false,false,1))
				lPTInfo.mPrvTabIdx = mCurrentTabIndex;
			
			mCurrentTabIndex--;
			
			if(mCurrentTabIndex<0)
			{
				lPTInfo.mNexTabIdx 	= mItems.Count-1;
				mCurrentTabIndex 		= mItems.Count-1;
			}
			
			if(IsValidButton(lNumPlayers,true,false,1) == false)			
			{
				lPTInfo.mNexTabIdx 			= int.MaxValue;
				lNumPlayers-- ;
				UtDebug.LogError(" No valid button found: "+lNumPlayers +" Current TAB: "+mCurrentTabIndex);
				continue;		
			}				
			
			UiItem lCurItem = mItems[mCurrentTabIndex];
			DisablePrv(lNumPlayers);
			ProcessHoverEnter(lCurItem);
			ShowValidChar(lNumPlayers);
			
			lPTInfo.mNexTabIdx	= mCurrentTabIndex;				
		}
	}
	
	/// <summary>
	/// Moves down one row (+4). Past the end, the index becomes (index+1) mod 16, which lands at
	/// the top of the next column: from 13, 17 becomes 18 mod 16 = 2. From the last column, 19
	/// becomes 20 mod 16 = 4, which is replaced by 0.
	/// </summary>
	public void ButtonDown()
	{
		for(int lNumPlayers=0;lNumPlayers<mActiveControllersNum.Length;lNumPlayers++)
		{
			if(mActiveControllersNum[lNumPlayers]==-1 || mCharacterReady[lNumPlayers])
			{
				UtDebug.LogError("XXXXXXXX ButtonNext Distable: "+lNumPlayers +" CtrlNum: "+mActiveControllersNum[lNumPlayers]+" RED: "+mCharacterReady[lNumPlayers]);
				continue;
			}
			
			if(mCharacterReady[mActiveControllersNum[lNumPlayers]])
				continue;
			
			PlayerTabInfo lPTInfo = mPlayerTabInfo[lNumPlayers];
			
			if(lPTInfo.mNexTabIdx < (NUM_ROW*NUM_COL-1)) //check current Player TabIndex data avaliable? if not avaliable use default.
				mCurrentTabIndex = lPTInfo.mNexTabIdx;
			
			if(lPTInfo.mNexTabIdx < (NUM_ROW*NUM_COL-1) && lPTInfo.mNexTabIdx == -1)
				mCurrentTabIndex = 0;
			
			pControllerDisable[lNumPlayers] = true;			
			
			if(IsValidButton(lNumPlayers,false,true,NUM_ROW))
				lPTInfo.mPrvTabIdx = mCurrentTabIndex;
			
			mCurrentTabIndex			+= NUM_ROW;
			
			if(mCurrentTabIndex >= mItems.Count)
			{
				mCurrentTabIndex 	= (mCurrentTabIndex+1)%(NUM_ROW*NUM_COL);						
				if(mCurrentTabIndex == NUM_ROW)
					mCurrentTabIndex = 0;			
			}
			
			if(IsValidButton(lNumPlayers,true,true,NUM_ROW) == false)
			{
				lPTInfo.mNexTabIdx 			= int.MaxValue;
				lNumPlayers-- ;
				continue;										
			}
			
			UiItem lCurItem = mItems[mCurrentTabIndex];
			DisablePrv(lNumPlayers);
			ProcessHoverEnter(lCurItem);
			ShowValidChar(lNumPlayers);
			
			lPTInfo.mNexTabIdx	= mCurrentTabIndex;
		}
	}
	
	/// <summary>
	/// Moves up one row (-4). Below zero, 15 is added, which lands at the bottom of the previous
	/// column: from 1, -3+15 = 12, and from 3, -1+15 = 14. From 0, the result 11 is replaced by 15.
	/// </summary>
	public void ButtonUp()
	{
		for(int lNumPlayers=0;lNumPlayers<mActiveControllersNum.Length;lNumPlayers++)
		{
			if(mActiveControllersNum[lNumPlayers]==-1 || mCharacterReady[lNumPlayers])
				continue;
			
			if(mCharacterReady[mActiveControllersNum[lNumPlayers]])
				continue;
			
			PlayerTabInfo lPTInfo = mPlayerTabInfo[lNumPlayers];
			
			if(lPTInfo.mNexTabIdx < (NUM_ROW*NUM_COL-1)) //check current Player TabIndex data avaliable? if not avaliable use default.
				mCurrentTabIndex = lPTInfo.mNexTabIdx;
			
			if(lPTInfo.mNexTabIdx == -1)
				mCurrentTabIndex = 0;
			
			pControllerDisable[lNumPlayers] = true;			
			
			if(IsValidButton(lNumPlayers,false,false,NUM_ROW))
				lPTInfo.mPrvTabIdx = mCurrentTabIndex;		

			mCurrentTabIndex			-= NUM_ROW;
			
			if(mCurrentTabIndex<0)
			{
				mCurrentTabIndex 	= mCurrentTabIndex+(NUM_ROW*NUM_COL-1);						
				if(mCurrentTabIndex == 11)
					mCurrentTabIndex = 15;
			}			
			
			if(IsValidButton(lNumPlayers,true,false,NUM_ROW) == false)
			{
				lPTInfo.mNexTabIdx 			= int.MaxValue;
				lNumPlayers-- ;
				UtDebug.LogError(" No valid button found: "+lNumPlayers +" Current TAB: "+mCurrentTabIndex);
				continue;		
			}			
			
			UiItem lCurItem = mItems[mCurrentTabIndex];
			DisablePrv(lNumPlayers);
			ProcessHoverEnter(lCurItem);
			ShowValidChar(lNumPlayers);
			
			lPTInfo.mNexTabIdx	= mCurrentTabIndex;
		}
	}
	
	/// <summary>
	/// For each player whose pointer is enabled and over an item, the highlight moves to that
	/// item's tab and its character is shown if the tab is valid and differs from the current
	/// choice. In the editor the single mouse updates mActiveControllNum's slot instead of
	/// lCtrlNum's.
	/// </summary>
	private void SetCorrectTabIdx()
	{
		foreach(UiItem lItem in mMouseHoverItemList)
		{
			for(int lCtrlNum=0;lCtrlNum<mPlayerTabInfo.Length;lCtrlNum++)
			{						
				if(pControllerDisable[lCtrlNum] == false && lItem.IsMouseHover(lCtrlNum))	
				{
					if(mPlayerTabInfo[lCtrlNum].mNexTabIdx != -1)
						ProcessHoverExit(mItems[mPlayerTabInfo[lCtrlNum].mNexTabIdx]);
					
					if(Application.isEditor)
					{
						if(mPlayerTabInfo[mActiveControllNum].mPrvTabIdx != - 1 && lItem != mItems[mPlayerTabInfo[mActiveControllNum].mPrvTabIdx])
							mPlayerTabInfo[mActiveControllNum].mPrvTabIdx = mPlayerTabInfo[mActiveControllNum].mSelectedCharIdx;
						
						mPlayerTabInfo[mActiveControllNum].mNexTabIdx 	= lItem.GetTab();								
						mCurrentTabIndex = mPlayerTabInfo[mActiveControllNum].mNexTabIdx;
						
						// With the state check on, IsValidButton can shift mCurrentTabIndex past
						// tabs held by other players before the character is shown.
						if(IsValidButton(mActiveControllNum,true,false,1) && 
							mCurrentTabIndex != mPlayerTabInfo[mActiveControllNum].mSelectedCharIdx && 
							pControllerDisable[mActiveControllNum] == false)
						{
							ShowValidChar(mActiveControllNum);																	
						}
					}//EDITOR
					else
					{
						if(mPlayerTabInfo[lCtrlNum].mPrvTabIdx != - 1 && lItem != mItems[mPlayerTabInfo[lCtrlNum].mPrvTabIdx])
							mPlayerTabInfo[lCtrlNum].mPrvTabIdx = mPlayerTabInfo[lCtrlNum].mNexTabIdx;
						
						UtDebug.LogWarning(" Set Selected CharIDX : "+lItem.GetTab() + " @ ctrlNum: "+lCtrlNum);							
						mCurrentTabIndex								= mPlayerTabInfo[lCtrlNum].mNexTabIdx;					
						mPlayerTabInfo[lCtrlNum].mNexTabIdx			= lItem.GetTab();
						mCurrentTabIndex								= mPlayerTabInfo[lCtrlNum].mNexTabIdx;
						
						if(IsValidButton(lCtrlNum,true,false,1) && 
							mCurrentTabIndex != mPlayerTabInfo[lCtrlNum].mSelectedCharIdx && 
							pControllerDisable[lCtrlNum] == false)
						{
							ShowValidChar(lCtrlNum);							
						}
					}	
				}
			}
		}		
	}	
	/// <summary>
	/// Removes the hover highlight from the player's remembered previous tab; -1 means there is
	/// nothing to remove.
	/// </summary>
	public void DisablePrv(int inPlayerIdx)
	{
		if(mPlayerTabInfo[inPlayerIdx].mPrvTabIdx == -1)
			return;
		
		UiItem lPrvItem = mItems[mPlayerTabInfo[inPlayerIdx].mPrvTabIdx];
		ProcessHoverExit(lPrvItem);
	}
	
	/// <summary>
	/// Only items whose name parses as a number change the character, so a button such as BtnBack
	/// leaves the choice as it is.
	/// </summary>
	private void ShowValidChar(int inPlayerIdx)
	{
		string lName = mItems[mCurrentTabIndex].GetName();
		
		bool lCheckValidCharButton =int.TryParse(lName,out mCharacterIndex);
		
		if(lCheckValidCharButton)
		{
			CharacterVisibility(mCharacterIndex,inPlayerIdx);
			mPlayerTabInfo[inPlayerIdx].mSelectedCharIdx = mCharacterIndex;
		}
	}
	/// <summary>
	/// Normalises mCurrentTabIndex and reports whether the item there is an enabled, visible,
	/// interactive button. With inCheckForState set, it first steps by inOffSet in the given
	/// direction past every tab held by another player. Setting i to -1 restarts the scan, so each
	/// new tab is checked against all players again: for example, if others hold 5 and 6, a forward
	/// move landing on 5 ends on 7. It changes mCurrentTabIndex as a side effect.
	/// </summary>
	public bool IsValidButton(int inPlayerNum,bool inCheckForState,bool inNextButton,int inOffSet)
	{
		if(inCheckForState)
		{			
			for(int i =0;i<mPlayerTabInfo.Length;i++)
			{
				if(i==inPlayerNum)
					continue;
				
				if(mCurrentTabIndex >= mItems.Count)
					mCurrentTabIndex =0;
				else if(mCurrentTabIndex < 0)
				{
					// Single steps wrap to the last item, while row steps add 15, matching
					// ButtonUp.
					if(inOffSet == 1)
						mCurrentTabIndex = mItems.Count-1;
					else
						mCurrentTabIndex = mCurrentTabIndex+(NUM_ROW*NUM_COL-1);
				}
				
				if(mItems[mCurrentTabIndex].GetTab() == mPlayerTabInfo[i].mSelectedCharIdx)
				{
					if(inNextButton)
						mCurrentTabIndex+=inOffSet;
					else
						mCurrentTabIndex-=inOffSet;
					
					i=-1;
				}
			}
		}//Check for State Process			

		if(mCurrentTabIndex >= mItems.Count)
			mCurrentTabIndex =0;
		else if(mCurrentTabIndex < 0)
		{
			if(inOffSet == 1)
				mCurrentTabIndex = mItems.Count-1;
			else
				mCurrentTabIndex = mCurrentTabIndex+(NUM_ROW*NUM_COL-1);
		}
		
		UiItem lItem = mItems[mCurrentTabIndex];
		
		if(lItem.IsDisabled() || lItem.GetType() != UiItemType.BUTTON || lItem.IsVisible() == false || lItem.IsInteractive() == false)
			return false;
		
		return true;
	}
	
	public override void OnGUI ()
	{		
		base.OnGUI();
		
		// The highlight is drawn over the item at the character index, which assumes the character
		// index equals the item's tab. A non-empty texture array must therefore hold at least
		// MAX_HUMAN_PLAYERS entries.
		for(int i = 0;i<GameManager.MAX_HUMAN_PLAYERS;i++)		
		{		
			int lSelectedCharIdx = mPlayerTabInfo[i].mSelectedCharIdx;
			if (lSelectedCharIdx == -1)
				continue;
			
			if(_HighLightTex.Length != 0 && _HighLightTex[i] != null)
			{			
				Rect lTemp 		= mItems[lSelectedCharIdx].GetRenderRectOnScreen();
				lTemp.width 		+= 2;
				GUI.DrawTexture(lTemp,_HighLightTex[i]);
			}
		}
	}
	
	/// <summary>
	/// Returns true if any polled controller pressed the button, and rewrites mActiveControllersNum
	/// for the polled slots only. In the editor it uses the keyboard and marks only the active
	/// controller's slot with 1. While pIsWaitError is set, it returns false and leaves the array
	/// unchanged.
	/// </summary>
	public bool WiiCheckButtonDown(int inPlayers,WiiButton inClassicButton,WiiButton inRemoteButton,KeyCode inKeyCode)
	{	
		bool lButtonDown = false;
		
		if(Application.isEditor)
		{
   	    	mActiveControllersNum[mActiveControllNum] = -1;
			if(Input.GetKeyUp(inKeyCode))
			{
				mActiveControllersNum[mActiveControllNum] = 1;
				return true;
			}
			return false;
		}
		
		if(WiiInputControl.pIsWaitError == true)
		{
			return false;
		}
		
		for(int i = 0 ; i< inPlayers;i++)
		{
			mActiveControllersNum[i] = -1;
			if (WiiInputControl.pRemote[i].deviceType == DEV_NOT_FOUND ||
   				WiiInputControl.pRemote[i].deviceType == DEV_UNSUPPORTED ||
   				WiiInputControl.pRemote[i].deviceType == DEV_UNKNOWN)
				continue;
			
			if(WiiInputControl.pRemote[i].deviceType == DEV_CLASSIC)
			{
				if(WiiInputControl.pRemote[i].classic.GetButtonDown(inClassicButton))
				{
			        lButtonDown = true;
			        mActiveControllersNum[i] = i;
				}				
			}
			else
			{
				if(WiiInputControl.pRemote[i].GetButtonDown(inRemoteButton))
				{
			        lButtonDown = true;
			        mActiveControllersNum[i] = i;
				}				
			}
		}
		
		return lButtonDown;
	}
	/// <summary>
	/// Players who already have a character get it shown again. Each other player gets the first
	/// usable button from lCurButtonIdx onward, and the index then advances so the next player gets
	/// a different one: with buttons 0 and 1 usable, player 0 gets tab 0 and player 1 gets tab 1.
	/// All ready flags are cleared afterwards.
	/// </summary>
	private void DisplayInitialCharacter()
	{
		int lCurButtonIdx = 0;
		for(int i=0;i<PlayerManager.pNumPlayers;i++)
		{
			if(mPlayerTabInfo[i].mSelectedCharIdx != -1)
			{
				CharacterVisibility(mPlayerTabInfo[i].mSelectedCharIdx,i);
			}
			else if(mPlayerTabInfo[i].mSelectedCharIdx == -1)
			{
				UiItem lCheckValidButton =  mItems[lCurButtonIdx];
				while(
				lCheckValidButton.IsDisabled() || lCheckValidButton.GetType() != UiItemType.BUTTON || lCheckValidButton.IsVisible() == false || lCheckValidButton.IsInteractive() == false)
				{					
					lCurButtonIdx++;
					lCheckValidButton = mItems[lCurButtonIdx];
				}
				
				CharacterVisibility(mItems[lCurButtonIdx].GetTab(),i);
				mPlayerTabInfo[i].mNexTabIdx = mItems[lCurButtonIdx].GetTab();
				lCurButtonIdx++;
			}
		}
		
		for(int i=0;i<mCharacterReady.Length;i++)
			mCharacterReady[i] = false;
	}
	
	/// <summary>
	/// Every controller that pressed A is marked ready and its pointer is disabled. When slots 0
	/// through pNumPlayers-1 are all ready, the screen latches and clicks BtnOkay after 0.4
	/// seconds. With zero players the check loop never runs and nothing advances.
	/// </summary>
	private void ButtonA()
	{
		if(mAllPlayersReady)
			return;
		for(int i=0;i<mActiveControllersNum.Length;i++)
		{
			if(mActiveControllersNum[i]==-1)
				continue;
			
			mCharacterReady[i] = true;
			
			if(mCharacterReady[i] == true)
				pControllerDisable[i] = true;
			
			else if(mCharacterReady[i] == false)
				pControllerDisable[i] = false;
			
			SetReadyVisible(true);
		}
		
		bool lCheckAllPlayersReady = false;
		for(int i=0;i<PlayerManager.pNumPlayers;i++)
		{
			if(mCharacterReady[i] == false)
			{
				lCheckAllPlayersReady = false;
				break;
			}
			
			lCheckAllPlayersReady = true;
		}
		
		if(lCheckAllPlayersReady)
		{
			mAllPlayersReady = true;
			StartCoroutine(MoveToNextScreen(0.4f));
		}
	}
	
	/// <summary>
	/// If controller 0 pressed B while player 0 is not ready, the whole screen goes back and the
	/// loop stops. Otherwise each ready player who pressed B becomes not ready. Nothing changes
	/// once all players are ready.
	/// </summary>
	private void ButtonB()
	{
		for(int i=0;i<mActiveControllersNum.Length;i++)
		{
			if(mActiveControllersNum[i]==-1)
				continue;
			
			if(mActiveControllersNum[0] != -1 && mCharacterReady[0] == false && mAllPlayersReady == false)
			{
				mCharacterReady[0] = false;
				ProcessClicked(FindItem("BtnBack"));
				break;
			}
			
			if(mActiveControllersNum[i]!=-1 && mCharacterReady[i] == true && mAllPlayersReady == false)
			{
				mCharacterReady[i] = false;
				SetReadyVisible(false);
			}			
		}		
	}
	
	#endregion
		
	#region PRIVATE_CALLBACKS	
	/// <summary>
	/// The delay lets the last ready animation show before the screen changes.
	/// </summary>
	private IEnumerator MoveToNextScreen(float inTime)
	{
		yield return new WaitForSeconds(inTime);
		ProcessClicked(FindItem("BtnOkay"));
	}
	/// <summary>
	/// Each slot's ready text follows its mCharacterReady flag, whatever the argument is.
	/// </summary>
	private void SetReadyVisible(bool inVisibility)
	{
		for(int i=0;i<mActiveControllersNum.Length;i++)
		{
			mShowCharacterReadyText[i].SetVisibility(mCharacterReady[i]);
		}
	}
	/// <summary>
	/// Maps each unlockable Characters value to slot 0–4 of mLockedCharacterNames and
	/// _LockedCharacters. Other values are ignored.
	/// </summary>
	private void CheckForUnlockedCharaceters()
	{
		Characters[] lUnlocked = UnlockInfo.pInstance.UnlockedCharacters();
        UiItem lItem = null;
        int lIndex = -1;
        UiCharacters lUiCharacter = UiMainMenu.pInstance.pUiCharacters;
        // All five start locked, then each unlocked one gets its own art.
        UnLockCharacters(lItem, 5);
        foreach (Characters lCharacter in lUnlocked)
        {
            switch (lCharacter)
            {
                case Characters.DARK_KNIGHT:
                    lItem = FindItem(lUiCharacter.mLockedCharacterNames[0]);
                    lIndex = 0;
                    break;

                case Characters.DINO:
                    lItem = FindItem(lUiCharacter.mLockedCharacterNames[1]);
                    lIndex = 1;
                    break;

                case Characters.JACK:
                    lItem = FindItem(lUiCharacter.mLockedCharacterNames[2]);
                    lIndex = 2;
                    break;

                case Characters.MUMMY:
                    lItem = FindItem(lUiCharacter.mLockedCharacterNames[3]);
                    lIndex = 3;
                    break;

                case Characters.NINJA:
                    lItem = FindItem(lUiCharacter.mLockedCharacterNames[4]);
                    lIndex = 4;
                    break;

                default:
                    lItem = null;
                    break;
            }

            if (lItem != null && lIndex != -1)
            {
                UnLockCharacters(lItem, lIndex);
            }
        }
        if (lUnlocked.Length == 0)
        {
            lIndex = 5;
            UnLockCharacters(lItem, lIndex);
        }
    }
    /// <summary>
    /// Index 0–4 re-initializes inItem with its own art at its existing position and priority, and
    /// makes it interactive. Index 5 ignores inItem and gives every locked-name button the art at
    /// index 5, visible but not interactive. The items must be UiButton instances.
    /// </summary>
    private void UnLockCharacters(UiItem inItem, int inIndex)
    {
        UiCharacters lUiCharacter = UiMainMenu.pInstance.pUiCharacters;
        if (inIndex != 5)
        {
            (inItem as UiButton).Initialize(lUiCharacter._LockedCharacters[inIndex],
					inItem.mItemInfo._Pos.x,
					inItem.mItemInfo._Pos.y,
					inItem.mItemInfo._Priority
					);
            inItem.SetInteractive(true);
            inItem.SetVisibility(true);
        }
        else if (inIndex == 5)
        {
            for (int lLockedCharIdx = 0; lLockedCharIdx < lUiCharacter.mLockedCharacterNames.Length; lLockedCharIdx++)
            {
                inItem = FindItem(lUiCharacter.mLockedCharacterNames[lLockedCharIdx]);
                (inItem as UiButton).Initialize(lUiCharacter._LockedCharacters[inIndex],
						inItem.mItemInfo._Pos.x, 
						inItem.mItemInfo._Pos.y,
						inItem.mItemInfo._Priority
						);
                inItem.SetInteractive(false);
                inItem.SetVisibility(true);
            }
        }
    }
    private void OnDisable()
    {
        SetCharactersInvisible();
    }

    /// <summary>
    /// Each visit makes the players' slots on first use, finds their name and ready items, takes
    /// every player's pointer, shows the character plane, locks what the profile has not unlocked
    /// and gives every player a character, nobody ready.
    /// </summary>
    private void OnEnable()
    {
        mMultiMouse = true;
        WiiCursorManager.pShowCursor = true;
        // Slots must exist before DisplayInitialCharacter and the navigation methods read them.
        for (int i = 0; i < mPlayerTabInfo.Length; i++)
        {
            if (mPlayerTabInfo[i] == null)
                mPlayerTabInfo[i] = new PlayerTabInfo();
            mTxtPlayer[i] = FindItem("TxtPlayer" + (i + 1));
            mShowCharacterReadyText[i] = FindItem("AniReady" + (i + 1));
        }
        mAllPlayersReady = false;
        UiProfiles.mCharacterPlane.renderer.material = _MatCharacterSelectMP;
        UiProfiles.mCharacterPlane.active = true;
        // Locking comes first so that locked buttons are non-interactive and skipped by
        // DisplayInitialCharacter's usable-button test.
        CheckForUnlockedCharaceters();
        DisplayInitialCharacter();
        SetReadyVisible(false);
    }

    #endregion
}
