using UnityEngine;
using System.Collections;

/// <summary>
/// UI Kart class : Selecting karts for self
/// </summary>
public class UiKartsMP : UiInterface
{
	public GameObject[] _Karts;							// Karts
	private Vector3[] mKartPosition;					// Kart position array

	private Vector3 mOldScale;							// Old scale of kart(need this if does not get disable at the right time)
	private Vector3 mNewScale;							// New scale of kart(need this if does not get disable at the right time)
	private Vector3 mOldPositon;						// Old Position of kart(need this if does not get disable at the right time)
	
	private UiKartsMP1 mUiKartsMP1;						// UI Kart : Player 1
	private UiKartsMP2 mUiKartsMP2;						// UI Kart : Player 2
	private UiKartsMP3 mUiKartsMP3;						// UI Kart : Player 3
	private UiKartsMP4 mUiKartsMP4;						// UI Kart : Player 4
	
	private int[] mSelectedKartIdx;						// Array for selected kart ID
	public int[]  pSelectedKartIdx {get{return mSelectedKartIdx;}}
	
	public bool mAllPlayersReady;						// Flag for all players ready

	// Karts name
	private  UiItem mKartName1;
	private  UiItem mKartName2;
	private  UiItem mKartName3;
	private  UiItem mKartName4;

	//No Kart
	private UiItem mNoKart3;
	private UiItem mNoKart4;

	//locked Backgrounds
	private UiItem[] mBkgLocked;
	[System.NonSerialized]public bool[] mCharaterLocked;
	
	//Unlocked karts
	private KartType[] mUnlockedkarts;

	//Instance
	public static UiKartsMP mInstance;
	
	//=============================================================================================

	/// <summary>
	/// Start() component
	/// </summary>
    public override void Start()
    {
		mInstance = this;	
		
		base.Start();
    }

    /// <summary>
    /// Update() component
    /// </summary>
    public override void Update()
    {
		base.Update();

		// Clearing the focused controller every frame means no single player owns the cursor on
		// this screen; each player panel reads its own remote.
		WiiCursorManager.pControllerInFocus = -1;
		
		// The error check runs before the back test below, so mIsError is current for this frame's
		// input.
		base.CheckControllerError();
		if(WiiCursorManager.pShowCursor)
			WiiCursorManager.pShowCursor = false;

		//back on controller error
		if(mIsError && WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicMinus, WiiButton.HomeFc, KeyCode.B))
		{
			// During a controller error only controller 0's back inputs leave the screen; the
			// per-player panels return early while mIsError is set.
			ProcessClicked(FindItem("BtnBack"));
		}
					
		//rotate karts
		RotateKart();
		
		//check if to move to next screen : karts are chosen by ALL players
		CheckForOK();
	}

	/// <summary>
	/// Process Clicked
	/// </summary>
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);
		
		string itemName = item.GetName();
		// While in error every item except BtnBack is ignored, so a late MoveToNextScreen cannot
		// advance past a disconnected controller.
		if(mIsError && (itemName != "BtnBack"))
			return;
			
		//==BtnBack
		if(itemName == "BtnBack")
		{
			//invisible the karts
			SetKartsInvisible();
			// Resetting to -1 makes DisplayInitialKart give each player a default kart next time
			// instead of restoring the old one.
			for(int i=0; i<mSelectedKartIdx.Length; i++)
			{
				mSelectedKartIdx[i] = -1; 
			}
			
			//player kart UI disable
			enabled = false;
			Show(false);

			mUiKartsMP1.enabled = false;
			mUiKartsMP2.enabled = false;
			mUiKartsMP3.enabled = false;
			mUiKartsMP4.enabled = false;

			// After an error, back goes to the player-count screen and the character plane is
			// returned to its stored pose and hidden; otherwise back goes to character selection.
			if(mIsError)
			{
				UiProfiles.mCharacterPlane.transform.localPosition = new Vector3(-0.4f,3.15f,11.9f);
				UiProfiles.mCharacterPlane.transform.localScale = new Vector3(0.29f,0.1f,0.17f);
				UiProfiles.mCharacterPlane.active = false;
				UiMainMenu.pInstance.pUiNumberOfPlayers.Show(true);
				UiMainMenu.pInstance.pUiNumberOfPlayers.enabled = true;
			}
			else
			{
				UiMainMenu.pInstance.pUiCharactersMP.Show(true);
				UiMainMenu.pInstance.pUiCharactersMP.enabled = true;
			}
			UiMainMenu.PlayAdvanceMenuSound(false);
		}
		//==BtnOkay
		else if(itemName == "BtnOkay")
		{
			//Check if any one screen is not showing, if yes, no proceeding
			for(int i=0; i<PlayerManager.pNumPlayers; i++)
			{
				//movement to next screen only if atleast one player is ready
				if(mSelectedKartIdx[i] != -1)
				{
					//invisible karts
					SetKartsInvisible();
						
					//player kart UI disable
					enabled = false;
					mUiKartsMP1.enabled = false;
					mUiKartsMP2.enabled = false;
					mUiKartsMP3.enabled = false;
					mUiKartsMP4.enabled = false;

					//==if atleast one player is ready, then do below
					//diff screen show on
					UiMainMenu.pInstance.pUiDifficulty.Show(true);
					UiMainMenu.pInstance.pUiDifficulty.enabled = true;
					WiiCursorManager.SetPlayerInControl(0);
					UiMainMenu.PlayAdvanceMenuSound(true);
				}
			}
			// Runs even when no player had a kart, so the character plane is hidden whenever Okay
			// is processed.
			UiProfiles.mCharacterPlane.active = false;
		}
	}
	
	/// <summary>
	/// Set all karts invisible + Reset their position and scale to old ones
	/// </summary>
	void SetKartsInvisible()
	{
		// Each kart gets the same stored position and scale back, so every kart must share one
		// resting transform.
		foreach (GameObject kart in _Karts)
		{
			kart.transform.localPosition = mOldPositon;
			kart.transform.localScale = mOldScale;
			kart.SetActiveRecursively(false);
		}
	}
		
	/// <summary>
	/// Adding left kart
	/// </summary>
	public void ButtonLeft(int inIdx)
	{
		SetValidKartId(inIdx, -1);
	}
	
	/// <summary>
	/// Adding right kart
	/// </summary>
	public void ButtonRight(int inIdx)
	{
		SetValidKartId(inIdx, 1);
	}
	
	/// <summary>
	/// A direction of 0 redisplays the current kart without stepping; -1 and 1 move one slot and
	/// skip karts held by other players.
	/// </summary>
	public void SetValidKartId(int inIdx, int inDirection)
	{
		int nextKartId = CalculateNextKartId(inIdx, inDirection);
		int currentKartId = mSelectedKartIdx[inIdx];
		
		// Karts listed here are only shown as a normal pick when found in mUnlockedkarts;
		// otherwise the player's locked flag is set, which blocks ButtonA.
		switch(nextKartId)
		{
		//Locked Karts
		case(int)KartType.P9000 :
		case(int)KartType.ELIMINATOR :
		case(int)KartType.DT500 :
		case(int)KartType.TOMAHAWK :
		case(int)KartType.TM1000 :
		{
			// A kart missing from mUnlockedkarts is locked.
			if(!IsKartUnlocked((KartType)nextKartId))
			{
				//set the flag
				CharacterIsLocked(inIdx, true);
				
				//Remove pet from kart
				RemoveCharacterFromKart(_Karts[mSelectedKartIdx[inIdx]]);
			}
			else  if(IsKartUnlocked((KartType)nextKartId))
			{
				//set the flag
				CharacterIsLocked(inIdx, false);
				
				//show kart on screen
				ShowKartOnScreen(inIdx, nextKartId);	
			}
			
			//Show kart's name
			DisplayName(inIdx, nextKartId);
			
			//hide the cart
			_Karts[currentKartId].SetActiveRecursively(false);
			
			//character selected
			mSelectedKartIdx[inIdx] = nextKartId;
			// The locked kart becomes the selected index even though it is not passed to
			// PlayerManager; RotateKart and the stat bars still follow it.
			break;
		}
		default :
		{
			//Un-Locked Karts
			//show kart on screen
			ShowKartOnScreen(inIdx, nextKartId);	
			break;
		}
		}
	}
	
	void DisplayInitialKart()
	{
		for(int i=0; i<PlayerManager.pNumPlayers; i++)
		{
			if(mSelectedKartIdx[i] != -1)
			{
				// A player coming back keeps their earlier kart; direction 0 only refreshes its
				// display.
				SetValidKartId(i, 0);
			}
			else if(mSelectedKartIdx[i] == -1)
			{
				// A first-time player starts on the kart whose index equals their slot, so players
				// 0 to 3 begin on karts 0 to 3 with no clash.
				mSelectedKartIdx[i] = i;
				SetValidKartId(i, 0);
			}
		}
	}
	
	/// <summary>
	/// Display Kart name on screen
	/// </summary>
	void DisplayName(int inPlayerNumber, int inKartId)
	{
		// The display name is the enum member name with underscores turned into spaces, for
		// example Silver_Surfer shows as "Silver Surfer".
		string lKartName = ((KartType)inKartId).ToString();
		lKartName = lKartName.Replace("_"," ");
		
		// Player numbers outside 0 to 3 leave every name label unchanged.
		switch(inPlayerNumber)
		{
		case(0):
			mKartName1.SetText(lKartName);
			break;
		case(1):
			mKartName2.SetText(lKartName);
			break;
		case(2):
			mKartName3.SetText(lKartName);
			break;
		case(3):
			mKartName4.SetText(lKartName);
			break;
		}
	}
	
	/// <summary>
	/// Pabck Button Check
	/// Back button and check who has pressed the back
	/// no one else can press it
	/// </summary>
	public void CheckForBack()
	{
		// Once everyone is ready the move to the next screen is already scheduled, so back is
		// ignored to keep it from running on a closed screen.
		if(mAllPlayersReady)
			return;
			
		if(!UiGenericDB.pInstance.enabled && !mIsError)
		{
			// Only player 1's state decides: not ready leaves the screen, ready only cancels
			// player 1's ready.
			if(!mUiKartsMP1.mKartReady)
			{
				ProcessClicked(FindItem("BtnBack"));
			}
			else if(mUiKartsMP1.mKartReady)
			{
				mUiKartsMP1.ButtonB();
			}
		}
	}
	
	/// <summary>
	/// Check for OK
	/// No one can press the OK, untill ALL have selected kart
	/// </summary>
	void CheckForOK()
	{
		// Player counts other than 2, 3 or 4 never set mAllPlayersReady, so the screen does not
		// advance automatically.
		int lNumberOfPlayers = PlayerManager.pNumPlayers;
		
		// Once everyone is ready the move is under way and is not started again.
		if(mAllPlayersReady)
			return;
		
		if(lNumberOfPlayers == 2)
		{
			if(mUiKartsMP1.mKartReady && mUiKartsMP2.mKartReady)
			{
				// Setting the flag first stops CheckForBack and player 2's ButtonB from undoing
				// readiness during the 0.4 second wait.
				mAllPlayersReady = true;
				StartCoroutine(MoveToNextScreen(0.4f));
			}
		}
		else if(lNumberOfPlayers == 3)
		{
			if(mUiKartsMP1.mKartReady && mUiKartsMP2.mKartReady && 
				mUiKartsMP3.mKartReady)
			{
				mAllPlayersReady = true;
				StartCoroutine(MoveToNextScreen(0.4f));
			}
		}
		else
		{
			if(lNumberOfPlayers == 4)
			{
				if(mUiKartsMP1.mKartReady && mUiKartsMP2.mKartReady && 
					mUiKartsMP3.mKartReady && mUiKartsMP4.mKartReady)
				{
					mAllPlayersReady = true;
					StartCoroutine(MoveToNextScreen(0.4f));
				}
			}
		}
	}
	
	IEnumerator MoveToNextScreen(float inTime)
	{
		yield return new WaitForSeconds(inTime);
		ProcessClicked(FindItem("BtnOkay"));
	}

	/// <summary>
	/// Rotate current kart
	/// </summary>
	void RotateKart()
	{
		for(int i=0; i<PlayerManager.pNumPlayers; i++)
		{
			if(mSelectedKartIdx[i] != -1)
			{
				// Spins each shown kart by 0.5 degrees a frame, so the speed follows the frame
				// rate.
				_Karts[mSelectedKartIdx[i]].transform.Rotate(Vector3.up * 0.5f);		
			}
		}
	}

	//===
	//===
	/// <summary>
	/// Sets the flag was chose an unlockable character
	/// </summary>
	void CharacterIsLocked(int inPlayerId, bool flag)
	{
		// Indexed by player, so mCharaterLocked and mBkgLocked need at least one entry per player.
		mCharaterLocked[inPlayerId] = flag;
		mBkgLocked[inPlayerId].SetVisibility(flag);
	}
	
	/// <summary>
	/// Check if kart is in the unlocked karts list
	/// returns true
	/// </summary>
	bool IsKartUnlocked(KartType inKart)
	{
		// An empty or null mUnlockedkarts list makes every kart on the locked list count as
		// locked.
		foreach(KartType lKart in mUnlockedkarts)
		{
			if(inKart == lKart)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Display kart on screen
	/// </summary>
	void ShowKartOnScreen(int inIdx, int nextKartId)
	{
		// Reads the previous kart before the index is overwritten below, so the old one can be
		// hidden and its rotation reset.
		int currentKartId = mSelectedKartIdx[inIdx];
		
		//clear locked flag
		CharacterIsLocked(inIdx, false);
		
		// hide kart if was chosen
		if(mSelectedKartIdx[inIdx] != -1)
		{
			// The old kart's rotation is reset so it shows front-on when picked again.
			_Karts[currentKartId].SetActiveRecursively(false);
			
			//Reset Kart rotation
			ResetRotation(mSelectedKartIdx[inIdx]);
		}
		
		//show kart
		_Karts[nextKartId].SetActiveRecursively(true);
			
		//Add Position
		_Karts[nextKartId].transform.localPosition = mKartPosition[inIdx];
		
		// The player's character from the character screen is placed on the new kart.
		Transform parentTransform = UiMainMenu.pInstance.pUiCharactersMP.GetPlayerCharTransform(inIdx);
		UiCharacters.AddCharacterToKart(_Karts[nextKartId].transform, parentTransform);
		
		//kart selection
		PlayerManager.pInstance.SetPlayerKart(inIdx, (KartType)nextKartId);
		mSelectedKartIdx[inIdx] = nextKartId;
		
		//show kart name
		DisplayName(inIdx, nextKartId);
	}
	
	/// <summary>
	/// Calculate Kart ID for next kart depending on the direction of movement :
	/// Forward or Back
	/// </summary>
	int CalculateNextKartId(int inIdx, int inDirection)
	{
		// Wraps both ways: going past the last kart returns to WOOD_CUTTER, going below it
		// jumps to END - 1.
		int lNextKart = mSelectedKartIdx[inIdx] + inDirection;
		
		if(lNextKart >= (int)KartType.END)
		{
			lNextKart = (int)(KartType.WOOD_CUTTER);
		}
		else if(lNextKart < (int)(KartType.WOOD_CUTTER))
		{
			lNextKart = (int)KartType.END - 1;
		}
		
		// With direction 0 the current kart is kept even when it matches another player's index.
		if(inDirection != 0)
		{
			for(int i=0; i<PlayerManager.pNumPlayers; i++)
			{
				// The check also meets the player's own slot, so the player's current kart is
				// skipped as well.
				if(lNextKart == mSelectedKartIdx[i])
				{
					lNextKart += inDirection;
					
					if(lNextKart >= (int)KartType.END)
					{
						lNextKart = (int)(KartType.WOOD_CUTTER);
					}
					else if(lNextKart < (int)(KartType.WOOD_CUTTER))
					{
						lNextKart = (int)KartType.END - 1;
					}
					// Setting i to -1 restarts the scan after each step, so the result is free for
					// every player; this ends only if some kart is free.
					i = -1; 
				}
			}
		}
		
		return lNextKart;
	}
	
	/// <summary>
	/// Removes the character from kart.
	/// </summary>
	/// <param name='obj'>
	/// Object.
	/// </param>
	void RemoveCharacterFromKart(GameObject obj)
	{
		Transform childTrs = obj.transform.FindChild("Colliders");
		// Assumes the kart has a Colliders child; each pet found there goes back under the
		// PfCharacters object and is hidden.
		foreach(Transform childTr in childTrs)
		{
			if(childTr.name.Contains("Pet"))
			{
				GameObject goPetHolder = GameObject.Find("PfCharacters");
				childTr.parent = goPetHolder.transform;
				childTr.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	//===
	//=== Rotation of karts
	//===
	/// <summary>
	/// Resets the rotation to identity
	/// </summary>
	void ResetRotation()
	{
		foreach (GameObject kart in _Karts)
		{
			kart.transform.rotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Resets the rotation of a single kart
	/// </summary>
	void ResetRotation(int inKart)
	{
		_Karts[inKart].transform.rotation = Quaternion.identity;
	}

	/// <summary>
	/// Ons the disable.
	/// </summary>
	void OnDisable()
	{
		// Resets every kart's rotation, not only the chosen ones, so the next visit starts
		// front-on.
		ResetRotation();
	}

	/// <summary>
	/// Each visit makes the players' state on first use, reads the unlocked karts, turns on one
	/// panel per player and shows each player's kart, nobody ready.
	/// </summary>
	void OnEnable()
	{
		if(mSelectedKartIdx == null)
		{
			mSelectedKartIdx = new int[]{-1, -1, -1, -1};
			mKartPosition = new Vector3[GameManager.MAX_HUMAN_PLAYERS];
			mCharaterLocked = new bool[GameManager.MAX_HUMAN_PLAYERS];
			mBkgLocked = new UiItem[GameManager.MAX_HUMAN_PLAYERS];
			for(int i=0; i<GameManager.MAX_HUMAN_PLAYERS; i++)
				mBkgLocked[i] = FindItem("BkgLocked" + (i + 1));
			mKartName1 = FindItem("TxtKartName1");
			mKartName2 = FindItem("TxtKartName2");
			mKartName3 = FindItem("TxtKartName3");
			mKartName4 = FindItem("TxtKartName4");
			mOldPositon = _Karts[0].transform.localPosition;
			mOldScale = _Karts[0].transform.localScale;
			mUiKartsMP1 = (UiKartsMP1)FindObjectOfType(typeof(UiKartsMP1));
			mUiKartsMP2 = (UiKartsMP2)FindObjectOfType(typeof(UiKartsMP2));
			mUiKartsMP3 = (UiKartsMP3)FindObjectOfType(typeof(UiKartsMP3));
			mUiKartsMP4 = (UiKartsMP4)FindObjectOfType(typeof(UiKartsMP4));
		}
		mUnlockedkarts = UnlockInfo.pInstance.UnlockedKarts();
		mAllPlayersReady = false;
		mUiKartsMP1.enabled = true;
		mUiKartsMP2.enabled = true;
		mUiKartsMP3.enabled = PlayerManager.pNumPlayers > 2;
		mUiKartsMP4.enabled = PlayerManager.pNumPlayers > 3;
		DisplayInitialKart();
	}
}
