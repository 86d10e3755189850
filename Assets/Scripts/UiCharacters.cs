using System;
using UnityEngine;

public class UiCharacters : UiTabButton 
{
	public Texture2D			_HighLightTex;
	public Transform			_ParentObject;

	// The planes that will be shown
	public Material				_MatKartPlane;
	public Material				_MatCharacterPlane;

    private UiItem				mCharacterName;
	/// <summary>
	/// -1 means nothing has been picked yet; OnEnable then starts on index 0. Otherwise the last
	/// pick is kept when the screen reopens.
	/// </summary>
	private int					mCharacterSelect	= -1;

	[NonSerialized]
    public string[] mLockedCharacterNames = new string[] { "1", "2", "7", "9", "10" };
    public GUISkin[] _LockedCharacters = new GUISkin[6];

	// Objects on the plane.
	public GameObject[]			_Characters = new GameObject[(int)Characters.END];

	// Use this for initialization
	public override void Start () 
	{
		base.Start();
    }

	// This will be called everytime.
	public override void OnEnable()
	{
		base.OnEnable ();
		
		// Reset the characters visibily
		ResetCharacter ();
		
		mCharacterName	= FindItem("TxtCharacterName");

		if (mCharacterSelect == -1)
		{
			mCharacterSelect	 = 0;
			mCurrentTabIndex	 = 0;
		}

		// Set it active
		CharacterVisibilty (mCharacterSelect);
        Debug.Log("Name is xxxxxxxxxxxxxxxx " + mLockedCharacterNames[0]);
		DisplayName();

		// Show the character place
        UiProfiles.mCharacterPlane.renderer.material = _MatCharacterPlane;
		UiProfiles.mCharacterPlane.active = true;

		SetKeyConfig(true);
		// The 16 character buttons form a 4 by 4 grid at tab indices 0 to 15; higher indices are
		// the other buttons.
		mSkipItems			= 4;
		mMinTab				= 0;
		mMaxTab				= 15;
		mRowSize			= 4;
		mColumnSize			= 4;
		mKartTabs			= 0;
		mScrollAllFourDirections = true;
		
		UiItem	item			= FindItem("BtnBack");
		ProcessHoverExit(item);
		
		if (mNoteRemote == null)
		{
			mNoteRemote			= FindItem("AniMenuNoteRemote");
			mNoteClassic		= FindItem("AniMenuNoteClassic");			
		}

        // Runs on each enable, so the lock state follows unlocks earned since the last visit.
        CheckForUnlockedCharaceters();
	}

	// Call back
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked (item);

		// Direct cliks or through keyboard all interactions are 
		// considered as click.
		UiInterface.MarkInputProcessed ();	
		
		string itemName = item.GetName();
		
		if (itemName == "BtnLeftCharacter")
		{
			// Count the item next

			--mCharacterSelect;
			if (mCharacterSelect < 0)
			{
				// Wrap it around
				mCharacterSelect = (int)Characters.END - 1;
			}
			
			CharacterVisibilty(mCharacterSelect);
			DisplayName();
		}
		
		else if (itemName == "BtnRightCharacter")
		{
			// Count the item next
			
			++mCharacterSelect;
			
			// Right from the last character wraps back to index 0.
			if (mCharacterSelect >= (int)Characters.END)
			{
				// Wrap it around
				mCharacterSelect = 0;
			}
			
			CharacterVisibilty(mCharacterSelect);
			DisplayName();
		}
		
		else if (itemName == "BtnBack")
		{
			ProcessHoverExit( mItems[mPrvTabIdx]);
			
			UiProfiles.mCharacterPlane.SetActiveRecursively(false);
			
			Show(false);
			// Hides every model. It runs before enabled is cleared because CharacterVisibilty does
			// nothing while disabled.
			CharacterVisibilty(-1);
			enabled		= false;
			
			UiMainMenu.pInstance.ShowGameModeUI(true);

			// For sounds
			UiMainMenu.PlayAdvanceMenuSound (false);
		}
		
		else if(itemName == "BtnOkay")
		{
			// Direct cliks or through keyboard all interactions are 
			// considered as click.
			UiInterface.MarkInputProcessed ();	
			
			ProcessHoverExit( mItems[mPrvTabIdx]);
			
			Debug.LogError ("Its " + ((Characters)mCharacterSelect).ToString());
			if (PlayerManager.pInstance != null)
			{
				// Set the character in the player manager.
				PlayerManager.pInstance.SetPlayerCharacter(0, (Characters)mCharacterSelect);
			}
          // Hides this screen and opens kart selection with the current pick.
          Show(false);
		  GameManager.pCharacters = (Characters)mCharacterSelect;
			enabled		= false;
			UiMainMenu.pInstance.pUiKarts.Show(true);
			UiMainMenu.pInstance.pUiKarts.enabled	= true;

					
			// For sounds
			UiMainMenu.PlayAdvanceMenuSound (true);
		}
		
		else
		{
			Debug.Log ("Item Name " + item.GetName());

			// set the item
			int.TryParse(itemName, out mCharacterSelect);

			CharacterVisibilty(mCharacterSelect);
			DisplayName();

			// Clicking a grid button also confirms it, as if Okay had been pressed.
			ProcessClicked(FindItem("BtnOkay"));
		}
		
	}
	
	
	// Get the selected character
	private void CharacterVisibilty(int idx)
	{
		// Has no effect while disabled, so the selection is not changed then.
		if(!enabled )
		 return;

		mCharacterSelect = idx;

		// Only the model at idx stays active. An idx outside 0 to 15, such as -1, hides all of
		// them.
		for (int i = 0; i < _Characters.Length; ++i)
		{
			if (i == idx)
			{
				_Characters[i].SetActiveRecursively(true);
			}

			else
			{
				_Characters[i].SetActiveRecursively(false);
			}
		}

	}
	
	// Display the name
	private void DisplayName ()
	{
        Characters  character = (Characters)mCharacterSelect;
        string      characterName = character.ToString();

        // Uses the Characters enum name with underscores turned into spaces.
        mCharacterName.SetText(characterName.Replace("_", " "));
	}
	
	
	// Reset the characters visibily
	private void ResetCharacter()
	{
		for (int i = 0; i < _Characters.Length; ++i)
		{
			_Characters[i].transform.parent	= _ParentObject;
			_Characters[i].transform.localPosition	= new Vector3(0.52f, -1.25f, -1.39f);
			_Characters[i].transform.localScale		= new Vector3(0.7f, 0.7f, 0.7f);
			_Characters[i].transform.localRotation	= Quaternion.identity;
		}
	}

	// Add the character to the kart
	public static void AddCharacterToKart (Transform kartTransform, Transform characterTransform)
	{
		// The model takes the DriverNode's parent, position and local rotation at unit scale, so
		// it moves with the kart.
		Transform driverPosition = kartTransform.FindChild ("Colliders/DriverNode");
		
		// Child it
		characterTransform.parent = driverPosition.parent;		
		characterTransform.position = driverPosition.position;	
		characterTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);		
		characterTransform.localRotation = driverPosition.localRotation;
		
		// Activate it if necessary
		if (!characterTransform.gameObject.active)
		{
			characterTransform.gameObject.SetActiveRecursively(true);
		}
	}

	// Draw the highlight
	public override void OnGUI()
	{
		base.OnGUI ();

		// mCharacterSelect is used as an item index here, so grid item i must be character i.
		Rect	renderRect	= mItems[mCharacterSelect].GetRenderRectOnScreen();
		renderRect.width	+= 2;

		GUI.DrawTexture(renderRect, _HighLightTex);
	}

	// Game pad
	public override void ButtonPrevious ()
	{
		base.ButtonPrevious ();

		// Only tab indices 0 to 15 are characters; moving onto Back or Okay keeps the last shown
		// character.
		if (mCurrentTabIndex < (int)Characters.END)
		{
			CharacterVisibilty(mCurrentTabIndex);
			DisplayName();
		}
	}
	
	public override void ButtonNext ()
	{
		base.ButtonNext ();
	
		if (mCurrentTabIndex < (int)Characters.END)
		{
			CharacterVisibilty(mCurrentTabIndex);
			DisplayName();
		}
	}

	public override void ButtonUp ()
	{
		base.ButtonUp ();

		if (mCurrentTabIndex < (int)Characters.END)
		{
			CharacterVisibilty(mCurrentTabIndex);
			DisplayName();
		}
	}
	
	public override void ButtonDown ()
	{
		base.ButtonDown ();
		
		if (mCurrentTabIndex < (int)Characters.END)
		{
			CharacterVisibilty(mCurrentTabIndex);
			DisplayName();
		}
		
	}


    /// <summary>
    /// Our current selection
    /// </summary>
    public Transform pSelectedCharacter
    {
        get
        {
            return _Characters[mCharacterSelect].transform;
        }
    }
	
	// Update
	public override void Update ()
	{
		base.Update ();

		if (!enabled)
		{
			// Is it active?
			return;
		}
		
		UiItem	item	= GetMouseOverItem();
		if (item != null)
		{
			// Pointing at any item previews the character at the current tab index.
			if (mCurrentTabIndex < (int)Characters.END)
			{
				CharacterVisibilty(mCurrentTabIndex);
				DisplayName();
			}
		}
		
		// Controll check
		CheckControllerType ();
	}
    /// <summary>
    /// Checks which characters are unlocked and change their texture
    /// </summary>
    private void CheckForUnlockedCharaceters()
    {

        Characters[] tempCharacters = UnlockInfo.pInstance.UnlockedCharacters();

        UiItem      inItem = null;
        int         inIndex= -1;

        // All five start locked, then each unlocked one gets its own art; a character not in the
        // switch changes nothing.
        UnLockCharacters(inItem, 5);
        foreach (Characters allCharacters in tempCharacters)
        {
            switch (allCharacters)
            {
                case Characters.DARK_KNIGHT:
                    inItem = FindItem(mLockedCharacterNames[0]);
                    inIndex = 0;
                    break;

                case Characters.DINO:
                    inItem = FindItem(mLockedCharacterNames[1]);
                    inIndex = 1;
                    break;
                case Characters.JACK:
                    inItem = FindItem(mLockedCharacterNames[2]);
                    inIndex = 2;
                    break;
                case Characters.MUMMY:
                    inItem = FindItem(mLockedCharacterNames[3]);
                    inIndex = 3;
                    break;
                case Characters.NINJA:
                    inItem = FindItem(mLockedCharacterNames[4]);
                    inIndex = 4;
                    break;

                default:
                    inItem = null;
                    break;
            }
            if (inItem != null && inIndex != -1)
            {
                UnLockCharacters(inItem, inIndex);
            }
        }


        //If no characters are unlocked, set 5 which locks all the unlockable characters.
        if (tempCharacters.Length == 0)
        {
            inIndex = 5;
            UnLockCharacters(inItem, inIndex);
        }
    }
    /// <summary>
    /// Checks which item is unlocked and change items' texture
    /// </summary>
    /// <param name="inItem">Item to change</param>
    /// <param name="inIndex">index to select texture from</param>
    private void UnLockCharacters(UiItem inItem, int inIndex)
    {
        // Indices 0 to 4 give one button its own skin and make it clickable. Index 5 sets every
        // button listed in mLockedCharacterNames to skin 5 and makes it not clickable, but still
        // visible.
        if (inIndex < 5)
        {
            (inItem as UiButton).Initialize(_LockedCharacters[inIndex], inItem.mItemInfo._Pos.x,
                                    inItem.mItemInfo._Pos.y, inItem.mItemInfo._Priority);
            inItem.SetInteractive(true);
            inItem.SetVisibility(true );
        }
        else if (inIndex == 5)
        {
            for (int i = 0; i < mLockedCharacterNames.Length; i++)
            {
                inItem = FindItem(mLockedCharacterNames[i]);
                (inItem as UiButton).Initialize(_LockedCharacters[inIndex], inItem.mItemInfo._Pos.x,
                                       inItem.mItemInfo._Pos.y, inItem.mItemInfo._Priority);
                inItem.SetInteractive(false);
                inItem.SetVisibility(true);
            }
        }
    }
}
