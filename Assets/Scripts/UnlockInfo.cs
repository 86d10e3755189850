using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Which of the locked characters and karts (the five of each that the selection screens lock) the
/// loaded profile has unlocked: each entry unlocks once the profile has saved at least its number of
/// races, the races won with a medal that UiScores saves. Kept through level loads.
/// </summary>
public class UnlockInfo : MonoBehaviour
{
	[System.Serializable]
	public class CharacterUnlock
	{
		public Characters _Character;
		public int _RaceCount;
	}

	[System.Serializable]
	public class KartUnlock
	{
		public KartType _Kart;
		public int _RaceCount;
	}

	private static UnlockInfo mInstance;

	public CharacterUnlock[] _Characters = new CharacterUnlock[0];
	public KartUnlock[] _Karts = new KartUnlock[0];
	public AudioClip _UnlockVO;

	public static UnlockInfo pInstance
	{
		get { return mInstance; }
	}

	void Awake()
	{
		mInstance = this;
		DontDestroyOnLoad(this);
	}

	public Characters[] UnlockedCharacters()
	{
		List<Characters> unlocked = new List<Characters>();
		int raceCount = RaceCount();
		foreach (CharacterUnlock unlock in _Characters)
		{
			if (raceCount >= unlock._RaceCount)
			{
				unlocked.Add(unlock._Character);
			}
		}
		return unlocked.ToArray();
	}

	public KartType[] UnlockedKarts()
	{
		List<KartType> unlocked = new List<KartType>();
		int raceCount = RaceCount();
		foreach (KartUnlock unlock in _Karts)
		{
			if (raceCount >= unlock._RaceCount)
			{
				unlocked.Add(unlock._Kart);
			}
		}
		return unlocked.ToArray();
	}

	/// <summary>
	/// The voice line that goes with an unlock announcement.
	/// </summary>
	public void PlayVO()
	{
		SoundManager.PlayVO(_UnlockVO, false);
	}

	private int RaceCount()
	{
		ProfileData profile = PlayerData.pProfileData;
		if (profile == null)
		{
			return -1;
		}
		return profile.TotalRaceCount();
	}
}
