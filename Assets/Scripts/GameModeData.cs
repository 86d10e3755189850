/*
 * Serializable save records nest three deep: a theme holds one GameModesData per game mode, and
 * each of those holds per-track records and a play count.
 */
using System;

[Serializable]
public class TrackData
{
    public TrackData() { }
    public int mBestPosition = 10;
}
	
[Serializable]
public class GameModesData
{
    public GameModesData() { }
    /// <summary>
    /// Only the array is allocated, so all six slots start null.
    /// </summary>
    public TrackData[] mTrackData = new TrackData[6];
    public int    mPlayCount = 0;
};
	
[Serializable]
public class ThemeData
{
    public ThemeData() { }
    public GameModesData[] mGameModesData = new GameModesData[(int)GameModes.END];
	public int    mGoldMedalEarnedCount   = 0;
	public int    mSilverMedalEarnedCount = 0;
	public int    mBronzeMedalEarnedCount = 0;
}
