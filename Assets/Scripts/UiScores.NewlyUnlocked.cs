using System;

public partial class UiScores
{
	/// <summary>
	/// The first entry of inNow that inPre lacks, END when there is none.
	/// </summary>
	Characters NewlyUnlocked(Characters[] inPre, Characters[] inNow)
	{
		foreach (Characters character in inNow)
		{
			if (Array.IndexOf(inPre, character) < 0)
			{
				return character;
			}
		}
		return Characters.END;
	}

	KartType NewlyUnlocked(KartType[] inPre, KartType[] inNow)
	{
		foreach (KartType kart in inNow)
		{
			if (Array.IndexOf(inPre, kart) < 0)
			{
				return kart;
			}
		}
		return KartType.END;
	}
}
