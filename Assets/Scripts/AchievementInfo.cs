/*
 * Keeps one instance across scene loads and checks the loaded profile against tunable thresholds:
 * star checks compare one medal type's total with its minimum, statuette checks compare a
 * character's race count with its configured count.
 */
using UnityEngine;

public class AchievementInfo : MonoBehaviour
{
	[System.Serializable]
	public class StatuetteInfo
	{
		public Characters _Character;
		public int _MaxRaceCount;
	}

	private static AchievementInfo mInstance;

	public int _MinMedalsForGoldStar = 10;
	public int _MinMedalsForSilverStar = 10;
	public int _MinMedalsForBronzeStar = 10;
	public StatuetteInfo[] _StatuetteInfo = new StatuetteInfo[(int)Characters.END];

	public static AchievementInfo pInstance { get { return mInstance; } }

	void Awake()
	{
		//Init singleton
		mInstance = this;
		// Keeps the object alive across scene loads so pInstance stays set; each later Awake
		// replaces the instance.
		DontDestroyOnLoad(this);
	}

	public bool HasAchievedStar(Medal medal, ref int count, bool hasToBeEqual)
	{
		if (PlayerData.pProfileData == null)
			return false;

		int num = 0;
		// Any other medal returns false before count is written.
		if (medal == Medal.GOLD)
			num = _MinMedalsForGoldStar;
		else if (medal == Medal.SILVER)
			num = _MinMedalsForSilverStar;
		else if (medal == Medal.BRONZE)
			num = _MinMedalsForBronzeStar;
		else
			return false;
		count = PlayerData.pProfileData.TotalMedals(medal);
		Debug.LogError("Medal : " + medal + " Total earned : " + count + "... " + Time.timeSinceLevelLoad);

		// With hasToBeEqual only the exact threshold passes, e.g. 10 golds against 10 but not 11.
		if (hasToBeEqual)
		{
			if (count == num)
				return true;
		}
		else if (count >= num)
			return true;

		return false;
	}

	public bool HasAchievedStatuette(Characters character, ref int count, bool hasToBeEqual)
	{
		if (PlayerData.pProfileData == null)
			return false;
		
		// With no matching entry the threshold stays int.MaxValue, so only a count of int.MaxValue
		// could match.
		int num = int.MaxValue;
		foreach (StatuetteInfo stats in _StatuetteInfo)
		{
			if (stats != null && stats._Character == character)
			{
				num = stats._MaxRaceCount;
				break;
			}
		}
		count = PlayerData.pProfileData.PlayerRaceCount(character);
		Debug.LogError("Character : " + character + " Total won : " + count + "... " + Time.frameCount);

		if (hasToBeEqual)
		{
			if (count == num)
				return true;
		}
		else if (count >= num)
			return true;
		
		return false;
	}
}
