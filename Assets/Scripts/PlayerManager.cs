/*
 * Holds a scene-surviving component reference and exposes the player count and single-player flag
 * as static properties over keyed PersistInt and PersistBool wrappers. Per-player character and
 * kart choices go straight to PlayerData.
 */
using UnityEngine;

public sealed class PlayerManager : MonoBehaviour {
    private static PlayerManager mInstance;

    private static PersistInt mNumPlayers = new PersistInt("Fu_mNumPlayers", 0);
    private static PersistBool mIsSinglePlayer = new PersistBool("Fu_IsSinglePlayer", true);

    private void Awake() {
        // pInstance points at whichever instance ran Awake last, and is null until one does.
        mInstance = this;

        // Keeps this object alive across scene loads.
        DontDestroyOnLoad(this);
    }

    public static bool pIsSinglePlayer {
        get { return mIsSinglePlayer.pValue; }
        set { mIsSinglePlayer.pValue = value; }
    }

    public static PlayerManager pInstance {
        get { return mInstance; }
    }

    /// <summary>
    /// These read the static wrappers, so they work without any instance.
    /// </summary>
    public static int pNumPlayers {
        get { return mNumPlayers.pValue; }
        set { mNumPlayers.pValue = value; }
    }

    public void SetPlayerCharacterAndKart(int inPlayerId, Characters inCharacter, KartType inKart) {
        PlayerData.SetPlayerData(inPlayerId, inCharacter, inKart);
    }


    public void SetPlayerCharacter(int inPlayerId, Characters inCharacter) {
        PlayerData.SetPlayerCharacter(inPlayerId, inCharacter);
    }

    public void SetPlayerKart(int inPlayerId, KartType inKart) {
        PlayerData.SetPlayerKart(inPlayerId, inKart);
    }
}
