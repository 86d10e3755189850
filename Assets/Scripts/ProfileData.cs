/*
 * Keeps a player's race records: medal counts per theme, play counts and best finishing positions
 * per game mode and track, race counts per character, and secret-code flags. The constructor
 * builds the full nested tree of theme, mode and track objects, so other methods index into it
 * directly. Increment and update methods record results, and getters total or rank them. Grand
 * Prix best positions are stored and read under SNOWYPEAK whatever theme is passed. ResetData
 * takes over a fresh profile's arrays, and Save hands off to WiiManager.
 */
using UnityEngine;

[System.Serializable]
public class ProfileData
{

	/// <summary>
	/// The enums' END members size these arrays, giving one slot per theme and per character.
	/// </summary>
	private ThemeData[] mThemeData = new ThemeData[(int)Themes.END];
	private int[] mCharacterPlayCount = new int[(int)Characters.END];
	/// <summary>
	/// Sixteen flags. HasUnlockedSecretCode only ever sets them to true, and only ResetData brings
	/// back all-false flags.
	/// </summary>
	private bool[] mUnlockedSecretCodes = new bool[16];
	
	public ProfileData ()
	{
		Debug.LogError("Creating new profile");
		
		// Filling every level here lets the getters reach mGameModesData and mTrackData without
		// null checks. The inner array sizes come from ThemeData and GameModesData.
		for (int i = 0; i < mThemeData.Length; i++)
		{
			mThemeData[i] = new ThemeData();
			
			for (int j = 0; j < mThemeData[i].mGameModesData.Length; j++)
			{
				mThemeData[i].mGameModesData[j] = new GameModesData();
				
				for (int k = 0; k < mThemeData[i].mGameModesData[j].mTrackData.Length; k++)
				{
					mThemeData[i].mGameModesData[j].mTrackData[k] = new TrackData();
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the live array, so writes by a caller change this profile.
	/// </summary>
	public bool[] pUnlockedSecretCodes
	{
		get { return mUnlockedSecretCodes; }
	}
	
	#region Incrementing stats
	public void IncrementCharacterPlayCount (Characters character)
	{
		mCharacterPlayCount[(int)character]++;
		Debug.LogError(" Player Race Count " + character.ToString() + " = " + mCharacterPlayCount[(int)character]);
	}
	
	public void IncrementMedalCount (Themes currentTheme, bool isGold, bool isSilver, bool isBronze)
	{
		int themeIndex = (int)currentTheme;		
		// Each flag adds at most one, so passing several true flags counts each of those medals
		// once.
		mThemeData[themeIndex].mGoldMedalEarnedCount += isGold ? 1 : 0;
		mThemeData[themeIndex].mSilverMedalEarnedCount += isSilver ? 1 : 0;
		mThemeData[themeIndex].mBronzeMedalEarnedCount += isBronze ? 1 : 0;
		Debug.LogError("Medal = " + mThemeData[themeIndex].mGoldMedalEarnedCount + " : " + mThemeData[themeIndex].mSilverMedalEarnedCount + " : " + mThemeData[themeIndex].mBronzeMedalEarnedCount);
	}
	
	public void IncrementGameModeCount (Themes currentTheme, GameModes gameMode)
	{
		int themeIndex = (int)currentTheme;		
		mThemeData[themeIndex].mGameModesData[(int)gameMode].mPlayCount++;
		Debug.LogError("GameModeCount = " + mThemeData[themeIndex].mGameModesData[(int)gameMode].mPlayCount);
	}
	
	public void UpdateBestPosition (Themes theme, GameModes gameMode, int trackId, Medal currentMedal)
	{
		// The position is the medal's enum value plus one. A stored best is only replaced by a
		// smaller number, so it never increases.
		int newPosition = (int)currentMedal + 1;
		
		// The theme argument is ignored for Grand Prix. GetMedalOnBestPosition reads from the same
		// SNOWYPEAK slot.
		if (gameMode == GameModes.GRAND_PRIX)
			theme = Themes.SNOWYPEAK;
		
		GameModesData gameModeData = mThemeData[(int)theme].mGameModesData[(int)gameMode];
		if (gameModeData.mTrackData[trackId].mBestPosition > newPosition)
			gameModeData.mTrackData[trackId].mBestPosition = newPosition;
		
		Debug.LogError("Best position = " + gameModeData.mTrackData[trackId].mBestPosition);
	}
	#endregion
	
	#region Getters stats
	public int TotalMedalsPerTheme (Themes theme)
	{
		// END only sizes the arrays and is not a theme, so it yields zero instead of indexing past
		// the end.
		if (theme == Themes.END)
			return 0;

		return mThemeData[(int)theme].mGoldMedalEarnedCount + mThemeData[(int)theme].mSilverMedalEarnedCount + mThemeData[(int)theme].mBronzeMedalEarnedCount;
	}
	
	public int TotalMedalsPerTheme (Themes theme, Medal medal)
	{
		if (theme == Themes.END)
			return 0;
		
		if (medal == Medal.GOLD)
			return mThemeData[(int)theme].mGoldMedalEarnedCount;
		if (medal == Medal.SILVER)
			return mThemeData[(int)theme].mSilverMedalEarnedCount;
		if (medal == Medal.BRONZE)
			return mThemeData[(int)theme].mBronzeMedalEarnedCount;

		return 0;
	}
	
	public Medal BestMedalEarnedForTheme (Themes theme)
	{
		if (theme == Themes.END)
			return Medal.NONE;
		
		int index = (int)theme;
		// Checked best-first: a single gold gives GOLD even when silvers outnumber it.
		if (mThemeData[index].mGoldMedalEarnedCount > 0)
			return Medal.GOLD;
		if (mThemeData[index].mSilverMedalEarnedCount > 0)
			return Medal.SILVER;
		if (mThemeData[index].mBronzeMedalEarnedCount > 0)
			return Medal.BRONZE;

		return Medal.NONE;
	}
	
	public Medal GetMedalOnBestPosition (Themes theme, GameModes gameMode, int trackId)
	{
		// An inclusive cap on trackId: 6 for Grand Prix, 2 otherwise. The track array's length is
		// checked too, so trackId 2 also needs at least three tracks.
		int maxTracksPerGameMode = gameMode == GameModes.GRAND_PRIX ? 6 : 2;
		
		if (gameMode == GameModes.GRAND_PRIX)
			theme = Themes.SNOWYPEAK;
		
		if (gameMode != GameModes.END && theme != Themes.END && trackId >= 0 && trackId <= maxTracksPerGameMode)
		{
			GameModesData gameModeData = mThemeData[(int)theme].mGameModesData[(int)gameMode];
			if (gameModeData.mTrackData.Length > trackId)
			{
				int bestPosition = gameModeData.mTrackData[trackId].mBestPosition;
				// Any other stored position gives NONE, as do rejected arguments.
				if (bestPosition == 1)
					return Medal.GOLD;
				if (bestPosition == 2)
					return Medal.SILVER;
				if (bestPosition == 3)
					return Medal.BRONZE;
			}
		}
		
		return Medal.NONE;
	}
	
	public int TotalMedals (Medal medal)
	{
		int medals = 0;
		foreach (ThemeData theme in mThemeData)
		{
			if (theme != null)
			{
				if (medal == Medal.GOLD)
					medals += theme.mGoldMedalEarnedCount;
				else if (medal == Medal.SILVER)
					medals += theme.mSilverMedalEarnedCount;
				else if (medal == Medal.BRONZE)
					medals += theme.mBronzeMedalEarnedCount;
			}
		}
		return medals;
	}

	public int TotalRaceCount()
	{
		int raceCount = 0;
		// Sums play counts over every mode of every theme. Unlike TotalMedals, it does not skip
		// null themes.
		foreach (ThemeData theme in mThemeData)
		{
			foreach (GameModesData data in theme.mGameModesData)
			{
				raceCount += data.mPlayCount;
			}
		}
		
		return raceCount;
	}
	
	public int TotalRaceCountPerTheme (Themes theme)
	{
		if (theme == Themes.END)
			return 0;

		ThemeData themeData = mThemeData[(int)theme];
		
		int gameModePlayCount = 0;
		foreach (GameModesData gameMode in themeData.mGameModesData)
		{
			gameModePlayCount += gameMode.mPlayCount;
		}
		
		return gameModePlayCount;
	}
	
	public int TotalGameModeRaceCount (GameModes gameMode)
	{
		// END is not a mode, so it yields zero.
		if (gameMode == GameModes.END)
			return 0;
		
		int gameModePlayCount = 0;
		foreach (ThemeData themeData in mThemeData)
		{
			if (themeData != null)
				gameModePlayCount += themeData.mGameModesData[(int)gameMode].mPlayCount;
		}
		return gameModePlayCount;
	}
	
	public int PlayerRaceCount (Characters character)
	{
		return mCharacterPlayCount[(int)character];
	}
	
	public bool HasUnlockedSecretCode (Characters character, int raceCount, int index)
	{
		// Returns true only on the call that flips a flag, so each code reports its unlock once.
		// Later calls, or an index of 16 or more, return false.
		if (PlayerRaceCount(character) >= raceCount)
		{
			if (mUnlockedSecretCodes != null && index < mUnlockedSecretCodes.Length && !mUnlockedSecretCodes[index])
			{
				mUnlockedSecretCodes[index] = true;
				return true;
			}
		}
		
		return false;
	}
	#endregion
	
	#region Reset, Save, Load
	public void ResetData ()
	{
		// A new profile's records replace these: no medals, races or secret codes.
		ProfileData profile = new ProfileData();
		// Swapping references instead of clearing in place means a caller still holding the old
		// pUnlockedSecretCodes array keeps the old flags.
		mThemeData = profile.mThemeData;
		mCharacterPlayCount = profile.mCharacterPlayCount;
		mUnlockedSecretCodes = profile.mUnlockedSecretCodes;
	}
	
	public void Save ()
	{
		WiiManager.ForcedSaveRecord3();
	}
	#endregion
	
}
