/*
 * Holds per-driver unlock settings from the inspector and answers whether a driver's secret code
 * has been unlocked. The first instance to wake becomes the static instance, and the object
 * persists across scene loads. HasUnlockedSecretCode uses the first entry for the character and
 * passes its race count and array index to the profile.
 */
using UnityEngine;

[System.Serializable]
public class PlayerUnlockData
{
    public Characters _Driver;
    public string _Code;
    public int _NumRacesToFinish;
}

public class UnlockCodes : MonoBehaviour
{
    // This a singleton
    private static UnlockCodes mInstance;

    public static UnlockCodes pInstance
    {
        get { return mInstance; }
    }

    public PlayerUnlockData[] _PlayerUnlockData;

    void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }

        DontDestroyOnLoad(this);
    }

    public bool HasUnlockedSecretCode(Characters character)
    {
        for (int i = 0; i < _PlayerUnlockData.Length; i++)
        {
            PlayerUnlockData d = _PlayerUnlockData[i];
            if (d._Driver == character)
            {
                return PlayerData.pProfileData.HasUnlockedSecretCode(character, d._NumRacesToFinish, i);
            }
        }
        // A character with no entry is never reported as unlocked.
        return false;
    }
}
