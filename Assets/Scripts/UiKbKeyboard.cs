using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The purpose of this class is to act as a Virtual Keyboard which
/// uses the sprite based input system using the UIModule. This class
/// is prefab based, and can be used for any input and is not constrained
/// to just this purpose.
/// </summary>
public class UiKbKeyboard : UiInterface
{
	#region Fields (15)

	/// <summary>
	/// Only sizes the builder's initial capacity; the typing limit is _MaxCharacters, and the
	/// builder grows past this as needed.
	/// </summary>
	private const int MAX_CHARACTERS = 6; //max number of characters can possibly display
	public Texture2D _BackgroundImage;
	public int _MaxCharacters = 12; //the default max number of characters, is changed via having a temp subtracted
	public int _MouseSensitivity = 25; //how much movement of mouse until it takes control back,
	public AudioClip _SndKeyboardAppear;
	public AudioClip _SndKeyboardType;
	private int mCurrentTabIdx = 0, mPreviousTabIdx = 0, mCurrentRow = 0, mOffsetIndex = 0;
	/// <summary>
	/// Widths of rows 0-5 in tab order; SetRow's hard-coded start indices (0, 11, 21, 31, 39, 40)
	/// are the running sums of these, so changing a width means changing both.
	/// </summary>
	private int[] mRowSize = { 11, 10, 10, 8, 1, 2 }; //number of elements in each row
	private int mStartTabIndex = -1; //tab index a row can start with
	private List<UiItem> mKeyList = new List<UiItem>();
	private int mPreviousRow = -1; //previous row used by the keyboard
	private bool mShift, mCaps;
	private bool mCheckMouseMove = false;
	private UiItem mUiInputText;
	private WiiDevType mDeviceType = WiiDevType.NonWii; //initialized to a device type that is not tracked
	protected Vector3 mOldCursorPos = Vector3.zero;
	//each of the keys the keyboard contains in order from 0-9, and A-Z
	private string[] mKeys = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "q", "w", "e", "r", "t", "y",
								"u", "i", "o", "p","a", "s", "d", "f", "g", "h", "j", "k", "l","z", "x", "c",
								"v", "b", "n", "m"};
	//the texts for each key with caps on
	private string[] mKeysCaps = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "Q", "W", "E", "R", "T", "Y",
								"U", "I", "O", "P", "A", "S", "D", "F", "G", "H", "J", "K", "L","Z", "X", "C",
								"V", "B", "N", "M"};
	private StringBuilder mInputText = new StringBuilder(MAX_CHARACTERS);

	#endregion Fields

	#region Properties (2)

	/// <summary>
	/// Shift and caps cancel each other: with both on or both off the lowercase set is used, with
	/// exactly one on the capitals are used.
	/// </summary>
	private string[] pKeys
	{
		get
		{
			if (mShift && mCaps)
			{
				return mKeys;
			}//else caps is on, display the caps version of the keys
			else if (!mShift && !mCaps)
			{
				return mKeys;
			}
			else
				return mKeysCaps;
		}
	}

	public string pText
	{
		// Leading and trailing spaces are trimmed on every read, so a trailing space typed with
		// the spacebar never reaches the label or the duplicate check.
		get { return mInputText.ToString().Trim(); }
		set
		{
			// Clearing before appending makes the setter replace the text rather than extend it.
			mInputText.Length = 0;
			mInputText.Append(value);
			// Requires Initialize to have run first, since mUiInputText is only found there.
			mUiInputText.SetText(pText);
		}
	}
	#endregion Properties

	#region Methods (42)
	void PlayTypeSound()
	{
		if (_SndKeyboardType != null)
		{
			SoundManager.PlaySound(_SndKeyboardType, "SFX_Pool");
		}
	}

	/// <summary>
	/// Inherited from the base Initialize(), this gets
	/// the input text and sets the proper texts for all
	/// of the keys on the keyboard.
	/// </summary>  
	public override void Initialize()
	{
		base.Initialize();

		//get a reference to the input text
		mUiInputText = FindItem("TxtName");

		// Key captions depend on the caps and shift state, so they are assigned once the items
		// exist.
		AssignKeyTexts();
	}

	void OnEnable()
	{
		//Remote option is not available so will call replacement for mouse
		if (WiiInputControl.pRemote[0].deviceType != WiiDevType.GameCube)
		{
			WiiCursorManager.pShowCursor = true;
		}

		//reset input text
		pText = "";
		// Made interactive again because ShowDialogBox and the OK path switch interaction off
		// before the keyboard is hidden.
		SetInteractive(true);
		mCurrentTabIdx = 0;
		// Guarded because mKeyList is filled in Start, which can run after the first OnEnable.
		if (mKeyList.Count > mCurrentTabIdx)
		{
			ProcessHoverEnter(mKeyList[mCurrentTabIdx]);
		}

		ProcessHoverExit(FindItem("CancelBtn"));
		mCurrentRow = 0;
		mOffsetIndex = 0; //Index at which column is in; //used for remote, won't be same as mCurrentColumn, since they use tab index, to determine left to right

		if (_SndKeyboardAppear != null)
		{
			SoundManager.PlaySound(_SndKeyboardAppear, "SFX_Pool");
		}

		foreach (UiItem item in mItems)
		{//making sure that hover items are not still hovered
			item.SetState(UiItemState.NORMAL, true);
		}

		Show(true);
	}

	public override void OnGUI()
	{
		if (_Visible)
		{
			if (_BackgroundImage != null)
			{
				Color oldColor = GUI.color;
				Color newMaskColor = new Color(0, 0, 0, UiInterface._MaskTextureAlpha);
				GUI.color = newMaskColor;
				GUI.matrix = Matrix4x4.identity;

				Rect screenRect = new Rect(0, 0, Screen.width, Screen.height);
				GUI.DrawTexture(screenRect, _BackgroundImage);

				GUI.color = oldColor;
			}
		}

		base.OnGUI();
	}

	/// <summary>
	/// Case-insensitive check that no other slot already has this name; the player's own slot is
	/// skipped so re-saving an unchanged name is allowed.
	/// </summary>
	bool IsValidEntry()
	{
		bool isValid = true;
		if (ProfileDisplayData.pInstance != null)
		{
			string[] displayNames = ProfileDisplayData.pInstance.pDisplayNames;
			string currentPlayerName = pText.Trim().ToLower();
			if (displayNames != null && displayNames.Length > 0)
			{
				for (int i = 0, max = displayNames.Length; i < max; ++i)
				{
					if (displayNames[i] != null && !string.IsNullOrEmpty(displayNames[i]))
					{
						// Slot index is 1-based while the names array is 0-based, hence i + 1 is
						// compared.
						if (((i + 1) != PlayerData.pSlotIndex) && (displayNames[i].ToLower() == currentPlayerName))
						{
							isValid = false; //it is not a valid entry, another profile has the same name
							break;
						}
					}
				}
			}
		}

		//return not true, since if the profileList is null, that should not prevent the ok button
		return isValid;
	}//method IsValidEntry

	public bool IsNullOrEmpty()
	{
		if (pText != null)
		{
			string t = pText.Trim();
			if (t.Length == 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}//else the text is already set to null

		return true;
	}

	private void ShowDialogBox(string displayText)
	{
		// Records the click time so the press that opened the dialog is not also taken as the
		// press that closes it.
		DelayInput.RecordClickTime(); //will wait a little bit after hitting the same button
		SetInteractive(false);
		UiGenericDB.pInstance.ShowKeyboardDialog(true, gameObject, "OnOkClicked", displayText);
	}


	void OnOkClicked()
	{
		UiGenericDB.pInstance.Close(); //close the dialog box
		// After the dialog is dismissed the typed text is cleared so the player starts over.
		mInputText.Remove(0, mInputText.Length);
		mUiInputText.SetText(pText);
		SetInteractive(true);
		// Drops held input so the button that dismissed the dialog does not also act on the
		// keyboard.
		Input.ResetInputAxes();
	}

	/// <summary>
	/// Polls every half second until the save reports completion, then moves on; it keeps polling
	/// as long as the save never completes.
	/// </summary>
	IEnumerator WaitUntilSave()
	{
		bool isSaveDone = false;
		while (!isSaveDone)
		{
			//wait a little bit before checking the save
			yield return new WaitForSeconds(0.5f);
			if (WiiManager.pLastSaveComplete == true)
			{
				ShowNextScreen();
				isSaveDone = true;
			}//save is complete
		}//loop until isSaveDone
	}//

	/// <summary>
	/// Helper method to set the necessary state
	/// to set the components before and after
	/// the ProfileDisplayData are ready or not.
	/// </summary>
	private void ShowNextScreen()
	{
		enabled = false;
		EnableKeyboard(false);
		UiMainMenu.pInstance.Show(true);
		UiMainMenu.pInstance.enabled = true;
		UiMainMenu.pInstance.pUiProfiles.enabled = false;
	}

	/// <summary>
	/// Inherited from the UIModule, this sets each
	/// of the clicked buttons locations all at once
	/// based on the button name (i.e. key1, key2, etc..).
	/// </summary>
	/// <param name="item">The UiItem which was clicked.</param>
	public override void ProcessClicked(UiItem item)
	{
		string name = item.GetName();

		// Clicks are ignored while the slide animation runs.
		if (pSlideTimer != 0)	//if sliding animation is still being played, no clicks should go through
		{
			return;
		}//

		// we need to delay input since otherwise it's too fast :)
		if (!DelayInput.HasTimeElapsed() ||
			mClickProcessedFrame == Time.frameCount)
			return;

		if (name == "OKBtn")
		{
			//if UiProfileData object is null, then the code will show the next screen
			if (IsValidEntry())
			{
				if (!IsNullOrEmpty())
				{
					//at this point the name string has no start or end spaces, 
					//check to see if it has middle spaces and is not anything else

					SetInteractive(false);

					if (ProfileDisplayData.pInstance == null)
					{//means there is no device and we are trying to do things on the winpc machine 
						ShowNextScreen();
					}
					else
					{//the profile data exists
						// Writes the name into this player's slot (1-based slot, 0-based array)
						// before saving.
						ProfileDisplayData.pInstance.pDisplayNames[PlayerData.pSlotIndex - 1] = pText;
						PlayerData.pProfileData = new ProfileData();
						WiiManager.SaveUserIconFile();
						StartCoroutine(WaitUntilSave());
					}
				}
				else
				{
					string displayText = "Please enter a name";
					ShowDialogBox(displayText);
				}
			}//IsValid entry
			else
			{
				string displayText = "A profile exists with \nthe same name.\n\n Please use a different name.";
				ShowDialogBox(displayText);
			}
		}//OK was clicked
		else if (name == "CancelBtn")
		{
			EnableKeyboard(false);
			UiMainMenu.pInstance.pUiProfiles.enabled = true;
			UiMainMenu.pInstance.pUiProfiles.SetDisabled(false);
		}//cancel clicked
		else if (name == "CapsBtn")
		{
			mCaps = !mCaps; AssignKeyTexts();
		}//caps clicked
		else if (name == "ShiftBtn")
		{
			mShift = !mShift; AssignKeyTexts();
		}//else shift clicked
		else if (name == "BackSpaceBtn")
		{
			if (mInputText.Length > 0)
			{
				mInputText.Remove((mInputText.Length - 1), 1);
			}
			mUiInputText.SetText(pText);
		}//else backspace clicked
		else if (name == "SpacebarBtn")
		{
			// Space counts toward the character limit like any other key.
			if (mInputText.Length < _MaxCharacters)
			{
				mInputText.Append(" ");
				mUiInputText.SetText(pText);
			}//else allow no other text to be appended
			else
			{
				return; //return, since nothing will be clicked
			}
		}//else space bar was clicked
		else
		{//add letter to the input string
			if (mInputText.Length < _MaxCharacters)
			{
				mInputText.Append(item.GetText());
				mUiInputText.SetText(pText);
			}//else enough letters have been added
			else
			{
				return; //return, since nothing will be clicked
			}
		}//else a letter was clicked

		// Shift applies to a single keystroke: any key other than Shift turns it back off after
		// use.
		if (name != "ShiftBtn"
			&& mShift == true)
		{
			mShift = !mShift;
			AssignKeyTexts();
		}//if shift was on and another key was clicked shift off

		PlayTypeSound();

		base.ProcessClicked(item);
	}//ProcessClicked

	/// <summary>
	/// Child i of "Keys" gets caption i of the key set, so the prefab must list its key children in
	/// the same 0-9, q-p, a-l, z-m order and have no more than 36 of them.
	/// </summary>
	private void AssignKeyTexts()
	{
		UiItem keys = FindItem("Keys");
		if (keys != null)
		{
			int keyCount = keys.GetNumChildren();
			for (int i = 0; i < keyCount; i++)
			{
				UiItem key = keys.FindChildItemAt(i);
				key.SetText(pKeys[i]);
			}//for
		}//if Keys is not null
	}

	/// <summary>
	/// A helper method for setting any
	/// update calls or Button accessible
	/// items on the UIModule.
	/// </summary>
	/// <param name="isEnable">when true, processor on this unity script will be set to enable, and vice-versa.</param>
	private void EnableKeyboard(bool isEnable)
	{
		enabled = isEnable;
	}
	#region Unity3d-Update-Methods

	public override void Start()
	{
		base.Start();
		// Leaf buttons become keys directly; anything with children contributes its children
		// instead, and the list is then put in tab order so list index equals tab index.
		for (int i = 0; i < mItems.Count; i++)
		{ //if UiItem is a panel load it and determine its children
			int childCount = mItems[i].GetNumChildren();
			if (childCount == 0 && mItems[i].GetType() == UiItemType.BUTTON)
			{ //Only added if a key
				mKeyList.Add(mItems[i]);
			}
			else
			{//if there are children, load them as well
				mKeyList.AddRange(mItems[i].GetChildren());
			}
		}

		mKeyList.Sort(mTabComparer);
	}

	public override void Update()
	{
		bool checkMove = true;
		if (IsSliding())
		{
			base.Update();
			return;
		}

		#region mDeviceType
		//Watches if a new device is present, and forces item state to normal

		//Make sure that mDeviceType isnt updated in NonWiiControl
		if (!Application.isEditor)
		{
			// When the remote changes to a GameCube pad, every item is reset to Normal so no mouse
			// hover stays lit.
			if ((WiiInputControl.pRemote[0].deviceType == WiiDevType.GameCube)
				&& (mDeviceType != WiiDevType.GameCube))
			{

				foreach (UiItem item in mItems)
				{//making sure that hover items are not still hovered
					item.SetState(UiItemState.NORMAL, true);
				}
			}

			//Set the mDeviceType to the new Device
			mDeviceType = WiiInputControl.pRemote[0].deviceType;
		}

		#endregion

		// No input is taken while a dialog box is open.
		if (UiGenericDB.pInstance.enabled)
		{
			return;
		}

		if (!DelayInput.HasTimeElapsed())
		{
			//can not accept button inputs, would mess
			//up the animation when exiting the keyboard
			//if enough time has not elapsed since last click
			return;
		}//

		if (mCheckMouseMove)
		{//when not waiting, the system will check the mouse position before definetly switching to remote
			// Squared distance is compared, so a sensitivity of 25 means the cursor must move more
			// than 5 pixels before the mouse takes control back from the remote.
			checkMove = Vector3.SqrMagnitude(mOldCursorPos - Input.mousePosition) > _MouseSensitivity;
			if (!Application.isEditor)
			{
				Vector3 mousePosition = Vector3.zero;
				mousePosition.x = WiiCursorManager.pCursorPos[mActiveControllNum].x;
				mousePosition.y = WiiCursorManager.pCursorPos[mActiveControllNum].y;
				mousePosition.z = 0;
				checkMove = Vector3.SqrMagnitude(mOldCursorPos - mousePosition) > _MouseSensitivity;
			}
			// The check stays armed until the cursor actually moves.
			mCheckMouseMove = !checkMove;
		}

		if (GetMouseOverItem() != null)
		{//Sets an appropriate tab index when an item is hovered with the mouse
			mPreviousTabIdx = mCurrentTabIdx;//storing the previous tab index
			// The previous key's hover is cleared only when the mouse is on a different key;
			// clearing it for the same key would leave nothing hovered.
			if (mMouseOverItem != mKeyList[mPreviousTabIdx])
			{
				/*if the currently hovered item is not the same as previously hovered
				  this is needed, if not this will override and get the previous
				  item's tab; this causes issues like no hovering and pressing
				  button will bug through all the tabs on the button.*/
				DisablePrv();
			}
			mCurrentTabIdx = mMouseOverItem.GetTab();
			SetToSafeTabIndex();
		}

		if (checkMove)
		{
			base.Update();
			//parent update is needed for mouse and hover functionality
			ProcessHoverEnter(mKeyList[mCurrentTabIdx]);
		}//when the mouse has moved an appropriate amount, default instead remote movement

		if (!Application.isEditor && !mMultiMouse)
		{
			// Without a recognised controller no remote navigation is read.
			if (WiiInputControl.pRemote[0].deviceType == WiiDevType.None
				|| WiiInputControl.pRemote[0].deviceType == WiiDevType.NonWii
				|| WiiInputControl.pRemote[0].deviceType == WiiDevType.Unknown)
			{
				return;
			}
			if (WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicRight, WiiButton.ClickII, KeyCode.RightArrow))
			{
				ButtonNext();
			}//right movement for numbers and letters
			else if (WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicLeft, WiiButton.ClickI, KeyCode.LeftArrow))
			{
				ButtonPrevious();
			}//left movement for numbers and letters

			else if (WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicUp, WiiButton.Up, KeyCode.UpArrow))
			{
				PreviousRow();
			}//upward movement for numbers, and fourth row letters
			else if (WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicDown, WiiButton.Right, KeyCode.DownArrow))
			{
				NextRow();
			}//downawrd movement for numbers and letters
			else if (WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicA, WiiButton.Button2, KeyCode.A))
			{ //keyboard select key, key can only be selected if the menu is on one of the keys

				//fail safe for not calling a click twice in a frame or when
				//		mouse is still being used, and the player swtiches to remote
				if ((mClickProcessedFrame != Time.frameCount)
					&& (mMouseOverItem == null))
				{
					ProcessClicked(mKeyList[mCurrentTabIdx]);
				}
			}//when a is pressed, key selected
			else if (WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicB, WiiButton.Button1, KeyCode.B))
			{
			}//the back button does nothing on the keyboard
		}

		if (Application.isEditor)
		{//editor version uses the keyboard keys
			if (Input.GetKeyUp(KeyCode.LeftArrow))
			{
				ButtonPrevious();
			}//left movement for numbers and letters
			else if (Input.GetKeyUp(KeyCode.RightArrow))
			{
				ButtonNext();
			}//right movement for numbers and letters

			else if (Input.GetKeyUp(KeyCode.UpArrow))
			{
				PreviousRow();
			}//upward movement for numbers, and fourth row letters
			else if (Input.GetKeyUp(KeyCode.DownArrow))
			{
				NextRow();
			}//downawrd movement for numbers and letters
			else if (Input.GetKeyUp(KeyCode.LeftControl))
			{ //keyboard select key, key can only be selected if the menu is on one of the keys
				ProcessClicked(mKeyList[mCurrentTabIdx]);
			}//when left control is pressed, key selected
		}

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

	#endregion
	#region Remote-ButtonMethods (8)

	/// <summary>
	/// Sets the next button in the column
	/// based on the current selected key.
	/// Used solely for remote input.
	/// </summary>
	void ButtonNext()
	{
		// After remote navigation the mouse must move past the sensitivity before it takes over
		// again.
		mCheckMouseMove = true; //shows mouse so default back to mouse
		if (mMouseOverItem != null)
		{
			ProcessHoverExit(mMouseOverItem);
		}//as a fail safe if a mouse is set, it will be turned off.
		SetMouseOverItem(null);

		mPreviousTabIdx = mCurrentTabIdx; //storing the previous tab index
		mPreviousRow = mCurrentRow;//stores on veiw of the previous row used
		mCurrentTabIdx++; //get the next tab index at the current time
		SetToSafeTabIndex(); //make sure we are not out of the range

		SetRow(); //sets the current row to find on which row the system is on

		//have we not moved to a new row yet
		if (mPreviousRow != mCurrentRow)
		{
			// Wrapping into a new row starts at column 0; staying in the row moves one column
			// right.
			mOffsetIndex = 0;
		}
		else if (mPreviousRow == mCurrentRow)
		{
			mOffsetIndex++;
		}

		DisablePrv();

		ProcessHoverEnter(mKeyList[mCurrentTabIdx]);
	}

	void SetToSafeTabIndex()
	{
		if (mCurrentTabIdx < 0)
		{
			// Wraps around: before the first key goes to the last, past the last goes to the
			// first.
			mCurrentTabIdx = (mKeyList.Count - 1);
		}
		if (mCurrentTabIdx >= mKeyList.Count)
		{
			mCurrentTabIdx = 0;
		}
	}//enforce only using keys only that are on the array

	/// <summary>
	/// Sets the previous button in the column based
	/// on the current selected key.
	/// Used solely for remote input.
	/// </summary>
	void ButtonPrevious()
	{
		mCheckMouseMove = true;  //shows mouse so default back to mouse
		if (mMouseOverItem != null)
		{
			ProcessHoverExit(mMouseOverItem);
		}//as a fail safe if a mouse is set, it will be turned off.
		SetMouseOverItem(null);

		mPreviousTabIdx = mCurrentTabIdx; //storing the previous tab index
		mPreviousRow = mCurrentRow;//stores on veiw of the previous row used
		mCurrentTabIdx--; //get the next tab index at the current time
		SetToSafeTabIndex(); //make sure we are not out of the range

		SetRow(); //sets the current row to find on which row the system is on

		//have we moved to a new row yet
		if (mPreviousRow != mCurrentRow)
		{
			// Moving left into a new row lands on its last column.
			mOffsetIndex = (mRowSize[mCurrentRow] - 1);
		}
		else if (mPreviousRow == mCurrentRow)
		{
			mOffsetIndex--;
		}

		DisablePrv();

		ProcessHoverEnter(mKeyList[mCurrentTabIdx]);
	}

	bool IsValidButton(UiItem item, bool check)
	{//fail safe to check if the below two buttons should be considered valid buttons to push
		//a valid if the button does not equal the button you are on, but is still valid
		bool valid = true; //do need this if statement since it is used for hover functionality elsewhere

		return valid;
	}//IsValidButton

	void DisablePrv()
	{
		SetToSafeTabIndex(); //this is fail safe so we never pop outside the keys arary
		ProcessHoverExit(mKeyList[mPreviousTabIdx]);
	}//DisablePrv

	/// <summary>
	/// Sets the next row by sending the row
	/// offset as a positive number.
	/// </summary>
	void NextRow()
	{
		mCheckMouseMove = true; //shows mouse so default back to mouse
		if (mMouseOverItem != null)
		{
			ProcessHoverExit(mMouseOverItem);
		}//as a fail safe if a mouse is set, it will be turned off.
		SetMouseOverItem(null);

		mPreviousRow = mCurrentRow;//stores on veiw of the previous row used
		SetRow(1); //sends for setting the next row
		mPreviousTabIdx = mCurrentTabIdx; //stores the previous tab index

		// mOffsetIndex needs to be used since there are times where the
		// current column just can not be stored, Does not mean begin
		// mOffsetIndex, it means the above row of which it needs to go
		//to since the opposite direction belajr.
		if (mOffsetIndex <= mRowSize[mCurrentRow] - 1)
		{
			mCurrentTabIdx = mStartTabIndex + mOffsetIndex;
		}
		else if (mOffsetIndex > mRowSize[mCurrentRow] - 1)
		{//set the current tab index to the closest to the end index of that particular row
			int row = mCurrentRow - 1;
			// Row 0 comes after row 5 when wrapping, so the row before row 0 is row 5.
			if (row < 0) row = 5; //if at row 0 it goes -1, move to end of column if off.
			int numInPrvRow = mRowSize[row] - 1;
			// get the last tab and the tab you are currently at and subracting to get the proper index
			// in the above row
			mCurrentTabIdx = mCurrentTabIdx + numInPrvRow - mOffsetIndex;
			//adding the amount of buttons in the next row to get the spot into the next row
			mCurrentTabIdx += mRowSize[mCurrentRow];
			mOffsetIndex = mRowSize[mCurrentRow] - 1;
		}
		DisablePrv();

		ProcessHoverEnter(mKeyList[mCurrentTabIdx]);
	}

	/// <summary>
	/// Sets the previous row by sending the row
	/// offset as a negative number.
	/// </summary>
	void PreviousRow()
	{
		mCheckMouseMove = true; //shows mouse so default back to mouse
		if (mMouseOverItem != null)
		{
			ProcessHoverExit(mMouseOverItem);
		}//as a fail safe if a mouse is set, it will be turned off.
		SetMouseOverItem(null);

		mPreviousRow = mCurrentRow;//stores on veiw of the previous row used
		SetRow(-1); //sends for setting the next row
		mPreviousTabIdx = mCurrentTabIdx; //stores the previous tab index

		// mOffsetIndex needs to be used since there are times where the
		// current column just can not be stored, Does not mean begin
		// mOffsetIndex, it means the above row of which it needs to go
		//to since the opposite direction belajr.
		if (mOffsetIndex <= mRowSize[mCurrentRow] - 1)
		{
			mCurrentTabIdx = mStartTabIndex + mOffsetIndex;
		}
		else if (mOffsetIndex > mRowSize[mCurrentRow] - 1)
		{
			int row = mCurrentRow + 1;
			if (row > 5) row = 0;
			// Clamps to the last key of the new row, e.g. moving up into row 4 (1 key) from column
			// 5 lands on tab 39.
			mCurrentTabIdx = mStartTabIndex + mRowSize[mCurrentRow] - 1;
			mOffsetIndex = mRowSize[mCurrentRow] - 1;
		}
		DisablePrv();

		ProcessHoverEnter(mKeyList[mCurrentTabIdx]);
	}

	/// <summary>
	/// Helper method, set the current row based on
	/// the skip number, need to skip in order for you
	/// to be able to send an offsetRow of "1" which would be
	/// the next row. This method would also update the
	/// StartIndex based foro the new (current) row.
	/// </summary>
	/// <param name="inSkipRow"></param>
	void SetRow(int inSkipRow)
	{

		// Rows wrap around in both directions over 0-5.
		mCurrentRow += inSkipRow;
		if (mCurrentRow >= 6)
		{
			mCurrentRow = 0;
		}
		else if (mCurrentRow <= -1)
		{
			mCurrentRow = 5;
		}

		if (mCurrentRow == 0) // row = 0
		{
			mStartTabIndex = 0;
		}
		else if (mCurrentRow == 1) // row = 1
		{
			mStartTabIndex = 11;
		}
		else if (mCurrentRow == 2) // row = 2
		{
			mStartTabIndex = 21;
		}
		else if (mCurrentRow == 3) // row =3
		{
			mStartTabIndex = 31;
		}
		else if (mCurrentRow == 4) // row = 4
		{
			mStartTabIndex = 39;
		}
		else if (mCurrentRow == 5) // row = 5
		{
			mStartTabIndex = 40;
		}
	}

	void SetRow()
	{
		// Works out the row from the tab index using the same boundaries as mRowSize; an index
		// outside 0-41 leaves the row unchanged.
		if ((mCurrentTabIdx >= 0) && (mCurrentTabIdx <= 10)) // 11
		{
			mCurrentRow = 0;
		}
		else if ((mCurrentTabIdx >= 11) && (mCurrentTabIdx <= 20)) // 10
		{
			mCurrentRow = 1;
		}
		else if ((mCurrentTabIdx >= 21) && (mCurrentTabIdx <= 30))  //10
		{
			mCurrentRow = 2;
		}
		else if ((mCurrentTabIdx >= 31) && (mCurrentTabIdx <= 38))  //8
		{
			mCurrentRow = 3;
		}
		else if (mCurrentTabIdx == 39)  // 1
		{
			mCurrentRow = 4;
		}
		else if ((mCurrentTabIdx >= 40) && (mCurrentRow <= 41))  //2
		{
			mCurrentRow = 5;
		}
	}

	#endregion Remote-ButtonMethods
	void OnDisable()
	{
		// Clears the hover so the key does not show as selected when the keyboard opens next time.
		ProcessHoverExit(mKeyList[mCurrentTabIdx]);
	}
	#endregion Methods
}
