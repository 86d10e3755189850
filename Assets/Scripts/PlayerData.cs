/*
 * Static store for the current profile, the chosen slot, and, for each index 0–3, a selected
 * character and kart. Enums are cast to and from ints kept in PersistInt entries under fixed keys.
 */
using UnityEngine;

using System.Xml.Serialization;

public sealed class PlayerData {

    private static ProfileData mProfileData;
    /// <summary>
    /// Created with -1. pSlotIndex reads and writes it through pValue.
    /// </summary>
    private static PersistInt mSlotIndex = new PersistInt("Fu_mSlotIdx", -1);
    /// <summary>
    /// Four entries with distinct keys, one per index. Any index outside 0–3 throws
    /// IndexOutOfRangeException in every accessor below.
    /// </summary>
    private static PersistInt[] mSelectedCharacter = new PersistInt[4] {
      new PersistInt("Fu_mSelectedCharacter00", -1),
      new PersistInt("Fu_mSelectedCharacter01", -1),
      new PersistInt("Fu_mSelectedCharacter02", -1),
      new PersistInt("Fu_mSelectedCharacter03", -1)};
	private static PersistInt[] mSelectedKart = new PersistInt[4] {
      new PersistInt("Fu_mSelectedKart00", -1),
      new PersistInt("Fu_mSelectedKart01", -1),
      new PersistInt("Fu_mSelectedKart02", -1),
      new PersistInt("Fu_mSelectedKart03", -1)};
      
    public static ProfileData pProfileData {get{return mProfileData; }
                                           set{ mProfileData = value;}}
    public static string mSlotName;
    public static GameObject[] mKartObj = new GameObject[4];
    public static int pSlotIndex {
        get{ return mSlotIndex.pValue;}
        set{ mSlotIndex.pValue = value;}
    }

    /// <summary>
    /// Does the same as calling SetPlayerCharacter and then SetPlayerKart for one index.
    /// </summary>
    public static void SetPlayerData( int inIdx, Characters inChar, KartType inKart ) {
        mSelectedCharacter[inIdx].pValue = ( int )inChar;
        mSelectedKart[inIdx].pValue = ( int )inKart;
    }	
	
	public PlayerData() { }
	
	public static void SetPlayerCharacter( int inIdx, Characters inChar ) {
        mSelectedCharacter[inIdx].pValue = (int)inChar;
    }

    public static void SetPlayerKart(int inIdx, KartType inKart) {
        mSelectedKart[inIdx].pValue = (int)inKart;
    }
	
    /// <summary>
    /// Casts without checking, so a stored -1 comes back as (KartType)-1.
    /// </summary>
    public static KartType GetPlayerKart(int inIdx) {
        return (KartType)mSelectedKart[inIdx].pValue;
    }
	
	public static Characters GetPlayerCharacter( int inIdx ) {
        return (Characters)mSelectedCharacter[inIdx].pValue;
    }

}
