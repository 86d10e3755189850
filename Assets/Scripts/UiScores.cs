/*
 * Shows the player's medal after a race and then passes control to UiAchievements. OnEnable stops
 * the music, hides the cursor and finds the four medal icons, leaving them hidden. In single
 * player, ShowScreen finds the first user car, works out its medal, writes a message for the mode,
 * shows the icon and plays a voice cue. A medal also triggers SaveGame, which updates the profile
 * and tells UiAchievements about any newly unlocked character or kart. In any other case
 * ShowScreen goes straight to the achievements. Update moves on when A is pressed, once the last
 * save has completed.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class UiScores : UiInterface 
{		
	/// <summary>
	/// One slot per Medal value up to and including NONE. OnEnable fills slots 0 to 3 with Gold,
	/// Silver, Bronze and MedalNone, and ShowMedal indexes them by the medal's integer value.
	/// </summary>
	UiItem[]			mMedals				= new UiItem[(int)Medal.NONE + 1];
	
	List<PhysCar>		mPhysCars;
	/// <summary>
	/// Passed on to UiAchievements. On the path that is not single player it keeps whatever value
	/// it last held.
	/// </summary>
	Medal				mMedalAwarded		= Medal.NONE;
   
    UiItem[] mAButtons = new UiItem[2];	
	
	// Use this for initialization
	void OnEnable ()
	{
		BackgroundAudio.StopBackgroundMusic();
        WiiCursorManager.pShowCursor = false;

        mAButtons[0] = FindItem("BtnRemoteA");
        mAButtons[1] = FindItem("BtnClassicA");

		mMedals[0] = FindItem("Gold");
		mMedals[0].SetVisibility(false);
		
		mMedals[1] = FindItem("Silver");
		mMedals[1].SetVisibility(false);
		
		mMedals[2] = FindItem("Bronze");
		mMedals[2].SetVisibility(false);
		
		mMedals[3] = FindItem("MedalNone");
		mMedals[3].SetVisibility(false);
	}
		
	/// <summary>
	/// Shows only the slot whose index equals the medal's value; because the loop includes NONE,
	/// the no-medal icon appears when nothing was won.
	/// </summary>
	void ShowMedal(Medal medal)
	{
		for (int i = 0; i <= (int)Medal.NONE; ++i)
		{
			if (i == (int)medal)
				mMedals[i].SetVisibility(true);
			else
				mMedals[i].SetVisibility(false);
		}
	}
	
	
	public void ShowScreen()
	{
		//Display info
		if (PlayerManager.pInstance != null)
		{
			if( PlayerManager.pIsSinglePlayer == false)
			{
                ShowAchievementScreen();
			}
			else
			{
				PhysCar physCar;
				
				UiItem bkg = FindItem("BkgMessageBoard");
				bkg.SetVisibility(true);
				UiItem txtMessage = bkg.FindChildItem("TxtMessage");
				
				//Find the player's phys car
				if (PlayerManager.pInstance != null)
				{
	                mPhysCars = GameManager.pLevelManager.mPhysCars;
		
					// Stops at the first user car because of the break at the end of the block.
					for (int i = 0; i < mPhysCars.Count; ++i)
					{
						if (mPhysCars[i].pType == Vehicle.Type.USER)
						{					
							physCar = mPhysCars[i];
							// Initial medal from mode thresholds or finishing position; the grand
							// prix branch below replaces it.
							mMedalAwarded = GetMedal(physCar);
							
							//Display appropriate info
							if (GameManager.pGameMode == GameModes.SINGLERACE)
							{
								if (mMedalAwarded == Medal.NONE)
								{
									txtMessage.SetText("You did not win any medal.");
								}
								else
								{				
									txtMessage.SetText("You won a " + GameManager.GetMedalName(mMedalAwarded) + " medal.");
								}				
							}
							
							if (GameManager.pGameMode == GameModes.GRAND_PRIX)
							{                   
                                // In a grand prix, the medal comes from the car's index in the
                                // level list. That list was last sorted in place by
                                // UiResultScreen's totals page, so index 0 gives medal value 0,
                                // and an index above NONE's value gives NONE.
                                if (i > (int)Medal.NONE)
                                {
                                    mMedalAwarded = Medal.NONE; // this is when we have placed below bronze medals
                                }
                                else
                                {
                                    mMedalAwarded = (Medal)i;
                                }

                                if (mMedalAwarded == Medal.NONE)
                                {
                                    txtMessage.SetText("You did not win any medal.");
                                }
                                else
                                {
                                        txtMessage.SetText("You won a " + GameManager.GetMedalName(mMedalAwarded) + " medal.");
                                    
                                }
                            }
                            else if (GameManager.pGameMode == GameModes.SURVIVAL)
							{
								if (mMedalAwarded == Medal.NONE)
								{
									txtMessage.SetText("You were eliminated. No medal achieved.");
								}
								else
								{
									txtMessage.SetText("You achieved a " + GameManager.GetMedalName(mMedalAwarded) + " medal.");
								}
							}
							else if (GameManager.pGameMode == GameModes.COLLECTION_RACE)
							{
								// The collectible name is chosen by the count, so it can read as
								// singular or plural.
								txtMessage.SetText("You have collected " + physCar.pCoinsCollected + " " + GameManager.GetCurrentCollectibleItemName(physCar.pCoinsCollected) + ".");
							}
							else if (GameManager.pGameMode == GameModes.TIMEATTACK)
							{
								if (physCar.pNumCheckPointsReached == 1)
									txtMessage.SetText("You passed through " + physCar.pNumCheckPointsReached + " checkpoint.");
								else
									txtMessage.SetText("You passed through " + physCar.pNumCheckPointsReached + " checkpoints.");
							}
							
							ShowMedal(mMedalAwarded);							
							
							// Saving and the unlock notice happen only when a medal was awarded.
							if (mMedalAwarded != Medal.NONE)
							{
								SaveGame();
                                AppendUnlockCodeTextIfNeeded(physCar.pCharacter, txtMessage);
							}

							// Collection and time attack use the separate no-medal voice when
							// nothing was won; every other mode uses the lose cue.
							if (GameManager.pGameMode == GameModes.COLLECTION_RACE || GameManager.pGameMode == GameModes.TIMEATTACK)
							{
								if (mMedalAwarded == Medal.NONE)
									PlayNoMedalVO();
								else
									PlayWinLoseVO(true);
							}
							else
							{
								PlayWinLoseVO(mMedalAwarded != Medal.NONE);
							}
							
							break;
						}
					}
				}
			}
		}		
				
		// Recorded on both paths, including when the screen switches straight to achievements.
		DelayInput.RecordClickTime();
	}

	/// <summary>
	/// Appends the unlock notice below the existing message when UnlockCodes reports that the
	/// character's code is unlocked.
	/// </summary>
	void AppendUnlockCodeTextIfNeeded(Characters character, UiItem txtItem)
	{
		if (UnlockCodes.pInstance.HasUnlockedSecretCode(character))
		{
			string text = txtItem.GetText();
			txtItem.SetText(text + "\n\nYou have Unlocked new content on Jumpstart. Please check Main Menu for your unlock code.");
		}
	}
	
	/// <summary>
	/// Plays the no-medal voice plus the same PlayWinLose(0, 0) call that PlayWinLoseVO uses for a
	/// loss.
	/// </summary>
	void PlayNoMedalVO()
	{
		if (SoundManager.pInstance != null)
		{
			SoundManager.pInstance.PlayNoMedalVO();
			SoundManager.pInstance.PlayWinLose((uint)0, 0);
		}
	}
	
	/// <summary>
	/// A win passes 1 in a grand prix and 2 in other modes; a loss passes 0.
	/// </summary>
	void PlayWinLoseVO(bool isWin)
	{
		if (SoundManager.pInstance != null)
        {
            if (isWin)
            {
                if (GameManager.pGameMode == GameModes.GRAND_PRIX)
                {
                    SoundManager.pInstance.PlayWinLose((uint)0, 1);
                }
                else
                {
                    SoundManager.pInstance.PlayWinLose((uint)0, 2);
                }
            }
            else
            {
                SoundManager.pInstance.PlayWinLose((uint)0, 0);
            }
        }
	}	
	
	/// <summary>
	/// Collection races score coins and time attack scores checkpoints, each checked against the
	/// thresholds from gold down. With thresholds of 30, 20 and 10, a score of 25 gives silver.
	/// Other modes map finishing position: position 1 becomes value 0, and a position above NONE's
	/// value gives NONE.
	/// </summary>
	public static Medal GetMedal(Vehicle physCar)
	{
        int score;

		if (GameManager.pGameMode == GameModes.COLLECTION_RACE)
		{
			score = physCar.pCoinsCollected;
			
			if (score >= GameManager.mMinScoreForGold)
			{
				return Medal.GOLD;
			}
			else if (score >= GameManager.mMinScoreForSilver)
			{
				return Medal.SILVER;
			}
			else if (score >= GameManager.mMinScoreForBronze)
			{
				return Medal.BRONZE;
			}
			
			return Medal.NONE;
		}
		else if(GameManager.pGameMode == GameModes.TIMEATTACK)
		{
			score = physCar.pNumCheckPointsReached;
			
			if (score >= GameManager.mMinScoreForGold)
			{
				return Medal.GOLD;
			}
			else if (score >= GameManager.mMinScoreForSilver)
			{
				return Medal.SILVER;
			}
			else if (score >= GameManager.mMinScoreForBronze)
			{
				return Medal.BRONZE;
			}
			
			return Medal.NONE;
		}
		
		if (physCar.pPosition > (int)Medal.NONE)
		{
			return Medal.NONE;
		}

        return (Medal)(physCar.pPosition - 1);
	}
	
	/// <summary>
	/// Returns the threshold for a scored medal, or 0 for NONE.
	/// </summary>
	public static int GetRequiredScore(Medal medal)
	{
		if (medal == Medal.GOLD)
			return GameManager.mMinScoreForGold;
		else if (medal == Medal.SILVER)
			return GameManager.mMinScoreForSilver;
		else if (medal == Medal.BRONZE)
			return GameManager.mMinScoreForBronze;
		
		return 0;
	}
	
	/// <summary>
	/// Clears the eliminated, challenge-failed and finished messages on every user car's in-game
	/// UI.
	/// </summary>
	void HideUI()
	{
		PhysCar physCar;
        //Find the player's phys car
        foreach (PhysCar car in GameManager.pLevelManager.mPhysCars)
        {
            physCar = car;

            if (physCar.pType != Vehicle.Type.USER)
                continue;

            physCar.pUiGameInstance.ShowEliminatedMessage(false);
            physCar.pUiGameInstance.ShowChallengeFailedMessage(false);
            physCar.pUiGameInstance.ShowFinishedMessage(false);
        }
	}
	
	/// <summary>
	/// Disables this screen before enabling UiAchievements, so this Update stops reading the A
	/// button.
	/// </summary>
	void ShowAchievementScreen()
	{
		HideUI();

         //Activate achievements ui instead of this one
        enabled = false;
        UiAchievements script = GameManager.pUiGameInstanceObject.GetComponent(typeof(UiAchievements)) as UiAchievements;
        script.enabled = true;
        script.ShowScreen(mMedalAwarded);
    }
	
	/// <summary>
	/// Unlike UiResultScreen, there is no DelayInput check here; input waits until the last save
	/// has completed and clicks are allowed.
	/// </summary>
	public override void Update()
	{
        WiiInputControl.ShowCorrectItem(0, mAButtons[0], mAButtons[1]);

        if (WiiManager.pLastSaveComplete && UiGenericDB.pIsClickOk)
		{
            bool aPressed = WiiInputControl.WiiCheckForButtonDown(
                            0, WiiButton.ClassicA, WiiButton.One, KeyCode.A);

			//If wii button or A key pressed
			if (aPressed)
			{
				//Change to achievement screen
				ShowAchievementScreen();
			}
        }
	}

    /// <summary>
    /// Takes a snapshot of the unlocked characters and karts, updates and saves the profile, then
    /// takes the snapshot again. A longer list afterwards means the save unlocked something.
    /// </summary>
    void SaveGame()
    {
        int index = -1;
        for (int i = 0; i < mPhysCars.Count; i++)
        {
            if (mPhysCars[i].pType == Vehicle.Type.USER)
            {
                index = i;
                break;
            }
        }

        if (index >= 0)
        {
            Characters[] preChars = UnlockInfo.pInstance.UnlockedCharacters();
            KartType[] preKarts = UnlockInfo.pInstance.UnlockedKarts();
            if (mMedalAwarded != Medal.NONE)
            {
                PlayerData.pProfileData.IncrementCharacterPlayCount(PlayerData.GetPlayerCharacter((int)mPhysCars[index].pPlayerId));
            }

            // Each flag is true only for its own medal, so exactly one count can go up.
            PlayerData.pProfileData.IncrementMedalCount(GameManager.pSelectedTheme, mMedalAwarded == Medal.GOLD, mMedalAwarded == Medal.SILVER, mMedalAwarded == Medal.BRONZE);
            PlayerData.pProfileData.IncrementGameModeCount(GameManager.pSelectedTheme, GameManager.pGameMode);

            if (GameManager.pGameMode == GameModes.GRAND_PRIX)
            {
                // A grand prix records its result under the selected cup index; other modes record
                // under the track id minus one, so track 1 uses slot 0.
                PlayerData.pProfileData.UpdateBestPosition(GameManager.pSelectedTheme, GameManager.pGameMode, UiGrandPrix.mSelectedCupTypeIdx.pValue, mMedalAwarded);
            }
            else
            {
                PlayerData.pProfileData.UpdateBestPosition(GameManager.pSelectedTheme, GameManager.pGameMode, GameManager.pTrackId - 1, GetMedal(mPhysCars[index]));
            }

            PlayerData.pProfileData.Save();

            Characters[] nowChars = UnlockInfo.pInstance.UnlockedCharacters();
            KartType[] nowKarts = UnlockInfo.pInstance.UnlockedKarts();

            UiAchievements script = GameManager.pUiGameInstanceObject.GetComponent(typeof(UiAchievements)) as UiAchievements;

            if (script != null)
            {
                // this means new char is being unlocked
                if (nowChars.Length > preChars.Length)
                {
                    script.pUnlockedCharacter = NewlyUnlocked(preChars, nowChars);
                }

                // this means new kart is being unlocked
                if (nowKarts.Length > preKarts.Length)
                {
                    script.pUnlockedKart = NewlyUnlocked(preKarts, nowKarts);
                }
            }
        }
    }

}
