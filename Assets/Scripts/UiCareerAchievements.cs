/*
 * Lays out the achievement items of this panel in a grid three wide and shows each one's locked or
 * unlocked art. Items are found by name and matched to achievements by their position in the name
 * list. On every enable it asks AchievementInfo whether each star medal or character statuette has
 * been won. Those checks use the status array that GetReferences fills, which is built on first
 * use if Start has not yet run. The Back button, or B or Minus on the pad while UiGenericDB is
 * disabled, hides the panel and brings back the main menu.
 */
using UnityEngine;

/// <summary>
/// Holds one achievement and the two child items whose visibility UpdateAchievementStatus swaps for
/// it.
/// </summary>
internal class AchievementStatus
{
	public UiCareerAchievements.Achievements	_Achievement;
	public UiItem								_LockedTexture;
	public UiItem								_UnLockedTexture;
	public UiItem								_BaseTexture;
}

public class UiCareerAchievements : UiTabButton 
{
	public Texture			_BaseTexture;
	private UiMainMenu		mUiMainMenu;

	// Position and size of the image in the screen
	public int				_StartX		= 10;
	public int				_StartY		= 10;
	public int				_OffsetX	= 10;
	public int				_OffsetY	= 10;
	public int				_ImageWidth		= 128;
	public int				_ImageHeight	= 128;

	// Item names under the prefab
    private string[] mItemNames = new string[]
		{"BkgBronzeStar", "BkgSilverStar", "BkgGoldStar", "BkgFrankieStatuette", 
			"BkgKishaStatuette", "BkgCJStatuette", "BkgHopsStatuette", "BkgEleanorStatuette", 
			"BkgPierreStatuette"};

	// Item Status for each achievement
	private AchievementStatus[]	mAchievementStatus;

	// Unlocked ones.
	public enum Achievements		
	{	
		// 0 - Star
		BRONZE_STAR, SILVER_STAR, GOLD_STAR, 
		
		//Statuettes
		FRANKIE_STATUETTE, KISHA_STATUETTE, CJ_STATUETTE, HOPS_STATUETTE, ELEANOR_STATUETTE, PIERRE_STATUETTE, 
		END
	};

	// Find the main menu and lay out the achievement items
	private void GetReferences()
	{
		mUiMainMenu = FindObjectOfType (typeof(UiMainMenu)) as UiMainMenu;

		// Sized by END, which equals the nine item names; entry i becomes achievement i, so the
		// name list must stay in enum order.
		mAchievementStatus = new AchievementStatus[(int)Achievements.END];

		// Starting position.
		float posX = _StartX, posY = _StartY;

		// Intializing each item and storing them.
		for (int index = 0; index < mItemNames.Length; ++index)
		{
			FillData (index, mItemNames[index], posX, posY);

			// After every third item the row wraps. With the defaults, items 0 to 2 sit at x 10,
			// 148 and 286 on y 10, and item 3 goes back to x 10 on y 148 (10 + 10 + 128).
			if (((index + 1) % 3) == 0)
			{
				posX	= _StartX;
				posY	+= _OffsetY + _ImageHeight;
			}
			else
			{
				posX += _OffsetX + _ImageWidth;
			}
		}
	}

	// Assiging the post and the name for the item
	void FillData (int index, string itemName, float posX, float posY)
	{
		UiItem	item = base.FindItem (itemName);
		
		if (item != null)
		{
			mAchievementStatus[index] = new AchievementStatus();
			mAchievementStatus[index]._Achievement = (Achievements)index;
			// Child 0 is treated as the locked art and child 1 as the unlocked art.
			mAchievementStatus[index]._LockedTexture = item.FindChildItemAt(0);
			mAchievementStatus[index]._UnLockedTexture = item.FindChildItemAt(1);

			item.SetPosition (posX, posY);
		}
		else 
		{
			Debug.LogError("Could not find item : " + itemName + " under PfCarrierAchievements prefab.");
		}
	}

	// Start
	public override void Start ()
	{
		base.Start ();

		// Unity calls OnEnable before Start, so UpdateAchievementStatus also builds the array
		// itself when it is still null.
		GetReferences ();
	}

	//This will be called everytime
	public override void OnEnable()
	{
		base.OnEnable ();
		
		// Get the current status of the unlock calls
		UpdateAchievementStatus ();

		// Update also turns the cursor off every frame, so it stays hidden while this panel is
		// enabled.
		WiiCursorManager.pShowCursor = false;
	}

	// Call back
	public override void ProcessClicked(UiItem inItem)
	{
		base.ProcessClicked (inItem);

		string itemName = inItem.GetName ();

		if (itemName == "BtnBack")
		{
			DeActivate();
		}
	}

	// Update
	public override void Update ()
	{
		base.Update ();

		// If there is any interactions, then you should deactivate the trophy room.
		if (!UiGenericDB.pInstance.enabled)
		{
			if (WiiInputControl.WiiCheckForButtonDown (0, WiiButton.ClassicB, WiiButton.WiiButtonMinus, KeyCode.B))
			{
				DeActivate();
			}
		}

		if (WiiCursorManager.pShowCursor)
		{
			WiiCursorManager.pShowCursor = false;
		}
	}

	// Awake
	public override void Awake ()
	{
		base.Awake ();
	}

	// Deactivate this panel
	public void DeActivate()
	{
		this.Show (false);

		this.enabled	= false;

		// Covers a DeActivate call made before Start has found the main menu.
		if (mUiMainMenu == null)
		{
			GetReferences();
		}

		mUiMainMenu.Show (true);
		mUiMainMenu.enabled = true;
	}

	public void UpdateAchievementStatus ()
	{
		if (mAchievementStatus == null)
		{
			GetReferences ();
		}

		foreach (AchievementStatus ach in mAchievementStatus)
		{
			// Relies on enum order: the three values before FRANKIE_STATUETTE are stars and the
			// rest are statuettes.
			if (ach._Achievement < Achievements.FRANKIE_STATUETTE)
			{
				if (HasUnlocked (GetMedalForAchievement(ach._Achievement)))
				{
					ach._LockedTexture.SetVisibility(false);
					ach._UnLockedTexture.SetVisibility(true);
				}
				else
				{
					ach._LockedTexture.SetVisibility(true);
					ach._UnLockedTexture.SetVisibility(false);
				}
			}
			else
			{
				if (HasUnlocked (GetCharacterForAchievement(ach._Achievement)))
				{
					ach._LockedTexture.SetVisibility(false);
					ach._UnLockedTexture.SetVisibility(true);
				}
				else
				{
					ach._LockedTexture.SetVisibility(true);
					ach._UnLockedTexture.SetVisibility(false);
				}
			}
		}
	}

	private bool HasUnlocked(Medal medalAwarded)
	{
		int medalCount = 0;

		// The count is passed by ref and is logged only when the medal has been achieved.
		if (AchievementInfo.pInstance.HasAchievedStar(medalAwarded, ref medalCount, false))
		{
			Debug.LogError (  "Medal : " + medalAwarded + " Count : " + medalCount + "...." + Time.timeSinceLevelLoad);

			return true;
		}

		return false;
	}

	private bool HasUnlocked(Characters character)
	{
		int statuetteCount = 0;
		
		if (AchievementInfo.pInstance.HasAchievedStatuette(character, ref statuetteCount, false))
		{
			Debug.LogError (  "character : " + character + " Count : " + statuetteCount + "...." + Time.timeSinceLevelLoad);
			
			return true;
		}
		
		return false;
	}

	// Get the medals for each achievement
	private Medal GetMedalForAchievement (Achievements achievement)
	{
		if (achievement == Achievements.BRONZE_STAR)
		{
			return Medal.BRONZE;
		}
		else if (achievement == Achievements.SILVER_STAR)
		{
			return Medal.SILVER;
		}
		else if (achievement == Achievements.GOLD_STAR)
		{
			return Medal.GOLD;
		}
		
		// Default
		return Medal.NONE;
	}

	/// <summary>
	/// Maps each statuette to its character, and any other value to Characters.END.
	/// </summary>
	private Characters GetCharacterForAchievement (Achievements achievement)
	{
		if (achievement == Achievements.FRANKIE_STATUETTE)
		{
			return Characters.FRANKIE;
		}
		else if (achievement == Achievements.KISHA_STATUETTE)
		{
			return Characters.KISHA;
		}
		else if (achievement == Achievements.CJ_STATUETTE)
		{
			return Characters.CJ;
		}
		else if (achievement == Achievements.HOPS_STATUETTE)
		{
			return Characters.HOPS;
		}
		else if (achievement == Achievements.ELEANOR_STATUETTE)
		{
			return Characters.ELEANOR;
		}
		else if (achievement == Achievements.PIERRE_STATUETTE)
		{
			return Characters.PIERRE;
		}

		// Default
		return Characters.END;
	}
}
