/*
 * Drives the in-race heads-up display. It looks up named UiItem elements once and caches them in
 * fields, then exposes setters that show, hide or change the text of laps, time, position,
 * powerups, boost, collectibles and medals. GetReferences is called from Awake, Start,
 * SetVisibility and HideAll, but it only fills the cache while mPowerupsParent is still null.
 * Timed flicker and fade effects are queued in mUiEffects and advanced in Update. The base OnGUI
 * draws only while WiiManager.pIsRacing is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class  UiGameInstance : UiInterface
{

	UiItem mPowerupsParent = null;
	UiItem mPowerUpWindow = null;
	UiItem mPowerupScorll = null;
	/// <summary>
	/// Slot k holds child k+1 of the powerups parent, because child 0 is the scroll; PlayPowerup
	/// indexes it by (int)PowerupType.
	/// </summary>
	UiItem[] mPowerupIcons = null;

	UiItem mHurryUp = null;
	UiItem mEliminated = null;
	UiItem mFinished = null;
	UiItem mLapCount = null;
	UiItem mLapCountTxt = null;
	UiItem mRaceTime = null;
	UiItem mRaceTimeTxt = null;
	UiItem mCheckeredFlag = null;
	UiItem mCheckeredCount = null;
	
	UiItem mBkgTrackingIcons = null;
	
	UiItem mPositions = null;
	/// <summary>
	/// The first six children of BkgPositions, one per race place; SetPosition shows exactly one of
	/// them.
	/// </summary>
	UiItem[] mPositionIcons = null;
	/// <summary>
	/// Children 7, 8 and 9 of BkgPositions; SetNumPlayers shows exactly one of them.
	/// </summary>
	UiItem[] mNumPlayerIcons = null;
	
	
	UiItem mCollectibles = null;
	UiItem[] mCollectibleItems = null;
	UiItem mTxtCollectibleCount = null;
	
	public UiItem pTxtMessage
	{
		get
		{
			return mTxtMessage;
		}
	}
	
	UiItem mTxtMessage = null;
	
	public UiItem pHurryUp
	{
		get
		{
			return mHurryUp;
		}
	}
	
	UiItem mTxtEliminationMessage = null;
	
	public UiItem pTxtEliminationMessage
	{
		get
		{
			return mTxtEliminationMessage;
		}
	}
	
	UiItem mMedals = null;
	UiItem[] mMedalItems = null;
	UiItem mMedalText = null;

	UiItem mChallengeFailed = null;
	
	UiItem mBoostParent = null;
	UiItem mBoostMask = null;
	/// <summary>
	/// Full on-screen size of the boost mask, read once so that SetBoost can shrink the mask from
	/// it.
	/// </summary>
	float mBoostMaskHeight = 0.0f;
	float mBoostMaskWidth = 0.0f;	
	Rect mGroupRect = new Rect();

	/// <summary>
	/// Created in Start, so Flicker, FadeIn, FadeOut and StopFlicker need Start to have run first.
	/// </summary>
	List<UiEffect> mUiEffects = null;
	
	public void PlayPowerup(PowerupType type)
	{
		// Hiding everything first leaves at most one icon showing; PowerupType.NONE leaves the
		// whole group hidden.
		HideAllPowerups();
		
		if(type != PowerupType.NONE)
		{
			mPowerupsParent.SetVisibility(true);
			
			if(mPowerUpWindow != null)
			{
				mPowerUpWindow.SetVisibility(true);
			}
			
			mPowerupIcons[(int)type].SetVisibility(true);
		}
	}
	
	public void Flicker(UiItem item,float holdTime,float duration)
	{
		UiEffect ui = new UiEffect(EffectStyle.FLICKER,item,duration);
		
		ui._HoldTime = holdTime;
		
		ui.Start();
		
		// Once queued, the effect is advanced by Update until its pActive becomes false.
		mUiEffects.Add(ui);
	}
	public void FadeOut(UiItem item,float holdTime,float fadeTime)
	{
		UiEffect ui = new UiEffect(EffectStyle.FADE_OUT,item);
		
		ui._HoldTime = holdTime;
		ui._FadeTime = fadeTime;
		
		ui.Start();
		
		mUiEffects.Add(ui);
	}
	public void FadeIn(UiItem item,float holdTime,float fadeTime)
	{
		UiEffect ui = new UiEffect(EffectStyle.FADE_IN,item);
		
		ui._HoldTime = holdTime;
		ui._FadeTime = fadeTime;
		
		ui.Start();
		
		mUiEffects.Add(ui);
	}

	public override void Update()
	{
		base.Update();

		if(mUiEffects != null)
		{
			// Finished effects are removed before the loop, so the index-based loop never updates
			// an inactive effect.
			mUiEffects.RemoveAll(item => item.pActive == false);
			
			for(int i=0;i<mUiEffects.Count;i++)
			{
				mUiEffects[i].Update();
			}
		}
	}
	
	public override void Awake()
	{
		base.Awake();
		
		GetReferences();
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		
		// This repeats the call from Awake; it does nothing once the cache is filled.
		GetReferences();
		
		HideAll();

		// This is created after HideAll, which does not touch the effect list.
		mUiEffects = new List<UiEffect>();
	}

	public override void OnGUI ()
	{
		if(!WiiManager.pIsRacing)
			return;
		
		base.OnGUI();
	}
	
	UiItem GetItem(string name)
	{
		UiItem item = this.FindItem(name);
		
		if(item == null)
		{
			// A missing element is logged, and the caller receives null.
			Debug.LogError("Could not find : "+name);
		}
		
		return item;
	}
	
	
	void ArrangeItemsBasedOnGameMode ()
	{
		// Only collection races and time attack move the race-time box, by 50 units up in y.
		if(GameManager.pGameMode != GameModes.COLLECTION_RACE && GameManager.pGameMode != GameModes.TIMEATTACK)
			return;

		Vector2 pos = mRaceTime.GetPosition();
		pos.y -= 50;
		mRaceTime.SetPosition(pos.x,pos.y);
	}
	
	void GetReferences()
	{
		// This guard makes every lookup and layout change below run once, even though several
		// methods call this one.
		if(mPowerupsParent == null)
		{
			mPowerupsParent = GetItem("Powerups");
			
			// The powerups parent also serves as the window that ShowRandomPowerupAnim toggles.
			mPowerUpWindow = mPowerupsParent;
			mPowerupScorll = mPowerupsParent.FindChildItemAt(0);
			
			mPowerupIcons = new UiItem[(int)PowerupType.END];
			
			// The loop starts at 1 to skip the scroll child, so icons are stored one slot lower
			// than their child index.
			for(int i=1;i<mPowerupsParent.GetNumChildren();i++)
			{
				mPowerupIcons[i-1] = mPowerupsParent.FindChildItemAt(i);
			}
		
			mHurryUp = GetItem("BkgHurryUp");
			mEliminated = GetItem("BkgEliminated");
			mFinished = GetItem("BkgFinished");
			
			mLapCount = GetItem("BkgLapCount");

			mLapCountTxt = mLapCount.FindChildItemAt(0);

			mRaceTime = GetItem("BkgRaceTime");

			mRaceTimeTxt = mRaceTime.FindChildItemAt(0);

			mBkgTrackingIcons = GetItem("BkgTracking");

			for (int i=0; i < mBkgTrackingIcons.GetNumChildren(); i++)
			{
				// In single player the tracking icons move 60 up in y and scale to 0.75; otherwise
				// they only scale to 0.4.
				if (PlayerManager.pIsSinglePlayer)
				{
					Vector2 pos = mBkgTrackingIcons.FindChildItemAt(i).GetPosition();
					mBkgTrackingIcons.FindChildItemAt(i).SetPosition(pos.x, pos.y - 60);
					mBkgTrackingIcons.FindChildItemAt(i).SetScale(0.75f, 0.75f);
				}
				else
					mBkgTrackingIcons.FindChildItemAt(i).SetScale(0.4f, 0.4f);
			}
			
			mCheckeredFlag = GetItem("BkgCheckeredFlag");
			mCheckeredCount = mCheckeredFlag.FindChildItem("TxtCheckpostCount");
			mTxtMessage = GetItem("TxtMessage");
			
			// The elimination message is a copy of TxtMessage, appended to the interface and
			// placed 60 above it in y, so both messages can show at once.
			mTxtEliminationMessage = DuplicateItem("TxtMessage");
			AppendItem(mTxtEliminationMessage);
			
			Vector2 currPos = mTxtEliminationMessage.GetPosition();
			mTxtEliminationMessage.SetPosition(currPos.x,currPos.y -60);
			mChallengeFailed = GetItem("BkgChallengeFailed");
			
			// The boost and medal groups use FindItem directly, so nothing is logged when they are
			// missing.
			mBoostParent = FindItem("BkgBoost");
			mBoostMask = mBoostParent.FindChildItem("BkgBoostMask");
			mBoostMaskHeight = mBoostMask.GetRenderRectOnScreen().height;
			mBoostMaskWidth = mBoostMask.GetRenderRectOnScreen().width;
			
			
			mPositions = GetItem("BkgPositions");
			
			mPositionIcons = new UiItem[6];
			
			for(int i=0;i<6;i++)
			{
				mPositionIcons[i] = mPositions.FindChildItemAt(i);
			}

	        mNumPlayerIcons = new UiItem[3];

	        int playerIndex = 0;
	        // Starting at 7 skips child 6, so the three icons come from children 7, 8 and 9.
	        int bkgIndex = 7;

	        while (playerIndex < 3)
	        {
	            mNumPlayerIcons[playerIndex] = mPositions.FindChildItemAt(bkgIndex);
	            playerIndex++;
	            bkgIndex++;
	        }

			mCollectibles = GetItem("BkgCollectibles");
			
			mTxtCollectibleCount = mCollectibles.FindChildItem("TxtCollectibleCount");
			
			mCollectibleItems = new UiItem[(int)CollectibleItems.END];
					
			for(int i=0;i<(int)CollectibleItems.END;i++)
			{
				// Names are 1-based, so slot 0 maps to "BkgCollectible1".
				mCollectibleItems[i] = mCollectibles.FindChildItem("BkgCollectible"+(i+1));
			}
			
			mMedals = FindItem("BkgMedals");
			
			mMedalItems = new UiItem[3];
			
			for(int i=0;i<3;i++)
			{
				mMedalItems[i] = mMedals.FindChildItem("BkgMedal"+(i+1));
			}
			
			mMedalText = mMedals.FindChildItem("TxtMedals");
			ArrangeItemsBasedOnGameMode();
		}
	}
	
	
	void DrawBoostFill()
	{
	}
	
	public void SetVisibility(bool lap,bool position,bool time,bool collectible, bool boost)
	{
		// References are resolved here too, so this works even if it is called before Start.
		GetReferences();
		
		if(mLapCount != null)
		{
			mLapCount.SetVisibility(lap);
			mLapCountTxt.SetVisibility(lap);
		}
		
		if(mPositions != null)
		{
			mPositions.SetVisibility(position);
		}
		
		if(mRaceTime != null)
		{
			mRaceTime.SetVisibility(time);
			mRaceTimeTxt.SetVisibility(time);
		}
		
		if(mCollectibles != null)
		{
			mCollectibles.SetVisibility(collectible);

			if(mCollectibles.IsVisible())
			{
				// CurrentCollectible chooses the icon from GameManager's current collectible item.
				CurrentCollectible(GameManager.pLevelManager.pCollectingObjectsName);
			}
		}

		// In time attack the checkered flag always shows and the lap display always hides,
		// whatever the lap argument says.
		if(GameManager.pGameMode == GameModes.TIMEATTACK)
		{
			mCheckeredFlag.SetVisibility(true);
			mLapCount.SetVisibility(false);
			mLapCountTxt.SetVisibility(false);
		}
		
		if(mMedals != null)
		{
			// Medals appear only in time attack and collection races; the boost group below is
			// always shown.
			mMedals.SetVisibility(GameManager.pGameMode == GameModes.TIMEATTACK || GameManager.pGameMode == GameModes.COLLECTION_RACE);
		}
		
		if(mBoostParent != null)
		{
			mBoostParent.SetVisibility(true);
		}
	}
	
	public void SetText(string text,bool visibility)
	{
		
		if(mTxtMessage != null)
		{
			mTxtMessage.SetText(text);
			
			mTxtMessage.SetVisibility(visibility);
		}
	}
	
	public void SetTextPlayerEliminated(string text,bool visibility)
	{
		
		if(mTxtEliminationMessage != null)
		{
			mTxtEliminationMessage.SetText (text);
			
			mTxtEliminationMessage.SetVisibility(visibility);
		}
	}
	public void SetTime(string time)
	{
		if(mRaceTimeTxt != null)
		{
			mRaceTimeTxt.SetText(time);
		}
	}
	
	public void SetLap(string lap)
	{
		if(mLapCountTxt != null)
		{
			// For example, "2/3" displays as "LAP 2/3".
			mLapCountTxt.SetText("LAP "+lap);
		}
	}
	
	public void SetPosition(int pos)
	{
		// The place is 1-based: place 1 shows icon 0, and valid places run from 1 to 6.
		pos--;
		
		if(mPositionIcons != null)
		{
			for(int i=0;i<mPositionIcons.Length;i++)
			{
				mPositionIcons[i].SetVisibility(false);
			}
			
			mPositionIcons[pos].SetVisibility(true);
		}
	}

    public void SetNumPlayers(int numPlayers)
    {
        // Four players select icon 0, five select icon 1, and any other count selects icon 2.
        int indexToUse = 2;

        if (numPlayers == 4)
        {
            indexToUse = 0;
        }

        else if (numPlayers == 5)
        {
            indexToUse = 1;
        }

        if (mNumPlayerIcons != null)
        {
            for (int i = 0; i < mNumPlayerIcons.Length; i++)
            {
                mNumPlayerIcons[i].SetVisibility(false);
            }

            mNumPlayerIcons[indexToUse].SetVisibility(true);
        }
    }

	public void SetCollectedItemCount(string count)
	{
		if(mTxtCollectibleCount != null)
		{
			mTxtCollectibleCount.SetText(count);
		}
	}
	
	/// <summary>
	/// Unlike the int overload, this sets text on the positions group itself.
	/// </summary>
	public void SetPosition(string pos)
	{
		if(mPositions != null)
		{
			mPositions.SetText(pos);
		}
	}
	
	public void HideAllPowerups()
	{
		mPowerupsParent.SetVisibility(false);
		
		foreach(UiItem item in mPowerupIcons)
		{
			item.SetVisibility(false);
		}
	}
	
	public void HideAll()
	{
		GetReferences();
		
		HideAllPowerups();
		
		mHurryUp.SetVisibility(false);
		
		
		mRaceTime.SetVisibility(false);
		
		mCheckeredFlag.SetVisibility(false);
		
		mBkgTrackingIcons.SetVisibility(false);
		
		if(mLapCount != null)
		{
			mLapCount.SetVisibility(false);
			mLapCountTxt.SetVisibility(false);
		}
		
		if(mPositions != null)
		{
			mPositions.SetVisibility(false);
		}
		
		if(mRaceTimeTxt != null)
		{
			mRaceTimeTxt.SetVisibility(false);
		}
		
		if(mCollectibles != null)
		{
			mCollectibles.SetVisibility(false);
		}
		
		if(mBoostParent != null)
		{
			mBoostParent.SetVisibility(false);
		}
		
		// Stops coroutines running on this component.
		StopAllCoroutines();
		
		// Zero boost restores the mask to its full height.
		SetBoost(0,10);
	
		ShowChallengeFailedMessage(false);
		
		// With NONE, only the tracking parent is hidden; its children keep their current
		// visibility.
		ShowK9MissileIcon(false, PowerupType.NONE);
		ShowRandomPowerupAnim(false,false);
		
		if(mTxtMessage != null)
		{
			mTxtMessage.SetVisibility(false);
		}		
		
		if(mTxtEliminationMessage != null)
		{
			mTxtEliminationMessage.SetVisibility(false);
		}
		
		if(mMedals != null)
		{
			mMedals.SetVisibility(false);
		}
		
		if(mCheckeredFlag != null)
		{
			mCheckeredFlag.SetVisibility(false);
		}
	}
	
	public void ShowK9MissileIcon(bool visible, PowerupType type)
	{
		// The parent follows visible. Children 0, 1 and 2 belong to K9MISSILE, BOXING_GLOVE and
		// BOOMERANG, and other types change only the parent.
		mBkgTrackingIcons.SetVisibility(visible);
		if(type == PowerupType.K9MISSILE)
			mBkgTrackingIcons.FindChildItemAt(0).SetVisibility(visible);
		if(type == PowerupType.BOXING_GLOVE)
			mBkgTrackingIcons.FindChildItemAt(1).SetVisibility(visible);
		if(type == PowerupType.BOOMERANG)
			mBkgTrackingIcons.FindChildItemAt(2).SetVisibility(visible);
	}
	
	public void SetBoost(float boost, float maxBoost)
	{
		if(mBoostMask != null)
		{
			// The mask shrinks as boost fills. For example, height 100, boost 3 and max 10 give
			// 100 - 30 = 70. The clamp keeps the result within 0 to 100 when boost is outside 0 to
			// max.
			float newHeight = mBoostMaskHeight - (mBoostMaskHeight * boost / maxBoost);
			
			newHeight = Mathf.Clamp(newHeight,0,mBoostMaskHeight);
			
			mBoostMask.SetScaleInPixels(mBoostMaskWidth,newHeight);
		}
	}
	
	public void ShowRandomPowerupAnim(bool enable, bool inNextPowerup)
	{
		if(mPowerupScorll == null)
			return;
		
		if(mPowerUpWindow != null)
		{
			// The window and the scroll are toggled together.
			mPowerUpWindow.SetVisibility(enable);
		}
		
		mPowerupScorll.SetVisibility(enable);
	}
	
	public bool IsRandomPowerupVisible()
	{
		// Returns true only when the scroll exists and is visible.
		if(mPowerupScorll != null && mPowerupScorll.IsVisible() == true)
		{
			return true;
		}
		
		return false;
	}
	
	public void ShowEliminatedMessage(bool enable)
	{
		if(mEliminated != null)
		{
			mEliminated.SetVisibility(enable);
		}
	}
	public void ShowChallengeFailedMessage(bool enable)
	{
		if(mChallengeFailed != null)
		{
			mChallengeFailed.SetVisibility(enable);
		}
	}
	public void ShowFinishedMessage(bool enable)
	{
		if(mFinished != null)
		{
			mFinished.SetVisibility(enable);
		}
	}

	void CurrentCollectible (string collectibleName)
	{
		if (mCollectibles != null)
		{
			for (int i=0; i < mCollectibleItems.Length; i++)
			{
				mCollectibleItems[i].SetVisibility (false);
			}

			// The index comes from GameManager, not from the name argument.
			mCollectibleItems [(int)GameManager.pInstance.pCurrentCollectibleItem].SetVisibility(true);
		}
	}
	
	public void SetCheckPost(string post)
	{
		if(mCheckeredFlag != null)
		{
			mCheckeredCount.SetText(post);
		}
	}
	
	public void UpdateMedal(Medal medal,int count)
	{
		// A count of zero or less, or Medal.NONE, leaves the display unchanged.
		if(count > 0 && medal != Medal.NONE && mMedals != null)
		{
			for(int i=0;i<mMedalItems.Length;i++)
			{
				mMedalItems[i].SetVisibility(false);
			}
			
			mMedalItems[(int)medal].SetVisibility(true);
			
			// For example, a count of 3 displays "3 for ".
			mMedalText.SetText(count + " for ");
		}		
	}
	
	public void StopFlicker(UiItem uiItem)
	{
		// Only the first flicker effect on the item is stopped; the item is hidden and the effect
		// removed.
		for(int i=0;i<mUiEffects.Count;i++)
		{
			if(mUiEffects[i].pTarget == uiItem && mUiEffects[i].pEffectStyle == EffectStyle.FLICKER)
			{
				mUiEffects[i].pTarget.SetVisibility(false);
				
				mUiEffects.RemoveAt(i);
				// Breaking right after RemoveAt keeps the loop from running on shifted indices.
				break;
			}
		}
	}

}
