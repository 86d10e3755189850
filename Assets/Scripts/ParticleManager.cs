/*
 * Keeps one pooled instance of each configured particle effect for each human player, each on that
 * player's own layer, and plays them on request at a world position for a given time. Start builds
 * the pool once and publishes the singleton. PlayParticle moves the effect, plays an optional
 * sound and runs a coroutine that turns emission on and then off again. A per-effect flag means an
 * effect that is already running is only moved. The class also maps surface types to debris
 * materials and the selected theme to a dirt colour.
 */
using System.Collections;
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    [System.Serializable]
    public class SurfaceParticleMaterial
    {
        public SurfaceType _SurfaceType;
        public Material _Material;
    }

    [System.Serializable]
    public class DirtParticlePerTheme
    {
        public Themes _Theme;
        public Color _DirtColor;
    }

    public enum ParticleFor
    {
        SNOWMAN,
        COLLECT,
        CONFETTI,
        MISSILE,
        END
    }

    [System.Serializable]
    public class ParticleInfo
    {
        public ParticleFor _ParticleFor;
        public GameObject _Particle;
    }

    private static ParticleManager mInstance;
    public SurfaceParticleMaterial[] _SurfaceMaterials;
    public DirtParticlePerTheme[] _DirtColors;
    public ParticleInfo[] _ParticleInfo;
    /// <summary>
    /// The array is sized for the maximum number of human players, but Start fills only the first
    /// pNumPlayers entries; PlayParticle checks for the null ones.
    /// </summary>
    private PlayerParticleInfo[] mPlayerParticles = new PlayerParticleInfo[GameManager.MAX_HUMAN_PLAYERS];
    public bool _EnableParticles = true;

    public static ParticleManager pInstance // <summary>
                                            // Property ParticleManager pInstance
                                            // </summary>
    {
        get { return mInstance; }
    }

    void Start()
    {
        // The instance is published even when particles are disabled, so callers still find it;
        // PlayParticle then does nothing.
        mInstance = this;

        if (!_EnableParticles)
        {
            return;
        }

        int lPlayerCount = PlayerManager.pNumPlayers;

        GameObject lParticles = new GameObject();
        lParticles.name = "ParticlesInGame";

        for (int i = 0; i < lPlayerCount; ++i)
        {
            // Slot j is the effect played for ParticleFor value j, whatever its _ParticleFor field
            // says, and is also named after that value.
            int lParticlesCount = _ParticleInfo.Length;

            // Init PlayerParticleInfo
            mPlayerParticles[i] = new PlayerParticleInfo();
            mPlayerParticles[i].mParticles = new GameObject[lParticlesCount];
            mPlayerParticles[i].mIsPlaying = new bool[lParticlesCount];

            for (int j = 0; j < lParticlesCount; ++j)
            {
                if (_ParticleInfo[j]._Particle != null)
                {
                    if ((GameManager.pGameMode == GameModes.RACE_PUC || GameManager.pGameMode == GameModes.RACE_ARCADE)
                        &&
                        (_ParticleInfo[j]._ParticleFor == ParticleFor.MISSILE))
                    {
                        // In the two race modes the missile effect is not created, so its slot
                        // stays null.
                        continue;
                    }

                    GameObject lPart = Instantiate(_ParticleInfo[j]._Particle) as GameObject;
                    lPart.name = ((ParticleFor)j).ToString() + " " + i;
                    lPart.transform.parent = lParticles.transform;

                    // Stop emitting and turn off auto-destruction for all the particles
                    if (lPart.particleEmitter != null)
                    {
                        // Emission starts off and autodestruct is turned off so the pooled object
                        // survives and only plays when PlayParticleAnim turns it on.
                        lPart.particleEmitter.emit = false;

                        ParticleAnimator lParticlesAni = lPart.GetComponent(typeof (ParticleAnimator)) as ParticleAnimator;
                        lParticlesAni.autodestruct = false;
                    }

                    // The layer name is built from the player index, so player 1 uses Player1Only.
                    lPart.layer = LayerMask.NameToLayer("Player" + i.ToString() + "Only");

                    mPlayerParticles[i].mParticles[j] = lPart;
                }
            }
        }
    }

    public void SetDirtDebriMaterial(GameObject obj, SurfaceType surfaceType)
    {
        if (obj != null && surfaceType != SurfaceType.NONE)
        {
            foreach (SurfaceParticleMaterial pMaterial in _SurfaceMaterials)
            {
                if (pMaterial._SurfaceType == surfaceType)
                {
                    // Only the first matching surface entry whose object has a ParticleRenderer is
                    // applied; NONE or a null object leaves the material unchanged.
                    ParticleRenderer lPartRend = (ParticleRenderer)obj.GetComponent(typeof (ParticleRenderer));

                    if (lPartRend != null)
                    {
                        lPartRend.material = pMaterial._Material;
                        return;
                    }
                }
            }
        }
    }

    public Color GetCurrentThemeDirtColor()
    {
        foreach (DirtParticlePerTheme lInfo in _DirtColors)
        {
            if (lInfo._Theme == GameManager.pSelectedTheme)
            {
                return lInfo._DirtColor;
            }
        }
        // Returns white when no entry matches the selected theme.
        return Color.white;
    }

    public void PlayParticle(
        ParticleFor particleFor,
        Vector3 partPos,
        int playerId,
        float duration,
        AudioClip audioClip)
    {
        if (playerId < mPlayerParticles.Length
            &&
            _EnableParticles)
        {
            int particleId = (int)particleFor;
            if (particleId < _ParticleInfo.Length
                &&
                mPlayerParticles[playerId] != null)
            {
                if (mPlayerParticles[playerId].mParticles[particleId].particleEmitter != null)
                {
                    mPlayerParticles[playerId].mParticles[particleId].transform.position = partPos;

                    if (audioClip != null)
                    {
                        SoundManager.PlaySound((uint)playerId, partPos, audioClip);
                    }

                    // If the effect is already playing, it is only moved; the running coroutine
                    // keeps its first duration, so repeated hits do not extend it.
                    if (!mPlayerParticles[playerId].mIsPlaying[particleId])
                    {
                        StartCoroutine(PlayParticleAnim(playerId, particleId, duration));
                    }
                }
                else
                {
                    Debug.LogError("Where is the particle emitter?");
                }
            }
        }
    }

    IEnumerator PlayParticleAnim(int playerId, int particleId, float duration)
    {
        ParticleEmitter lEmitter = mPlayerParticles[playerId].mParticles[particleId].particleEmitter;
        mPlayerParticles[playerId].mIsPlaying[particleId] = true;

        // Clearing first removes particles left from the previous position before emission
        // restarts.
        lEmitter.ClearParticles();
        lEmitter.emit = true;

        yield return new WaitForSeconds(duration);

        lEmitter.emit = false;
        mPlayerParticles[playerId].mIsPlaying[particleId] = false;
    }

    public class PlayerParticleInfo
    {
        public bool[] mIsPlaying;
        public GameObject[] mParticles;
    };
}
