/*
 * Plays ambience and music for the selected theme through named SnChannel pools. Awake stores the
 * instance in a static field, and the static play and stop methods read that field. Start loops
 * the matching theme's ambience on the default pool. Starting racing ambience also starts the
 * theme's track music, chosen by GameManager.pTrackId. Post-race music and track music share
 * Music_Pool, so stopping that pool ends both.
 */
using System;
using UnityEngine;

public class BackgroundAudio : MonoBehaviour
{
#region Public Attributes

    public AudioClip _PostRace = null;
    public AudioClip _AmbienceRacing = null;
    public TrackAudio[] _BackgroundAudios = null;

    /// <summary>
    /// Each Awake overwrites this, so the last instance to wake is the one the static methods use.
    /// </summary>
    public static BackgroundAudio mInstance;
    public static BackgroundAudio pInstance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        foreach (TrackAudio  _iBackgroundAudio in _BackgroundAudios)
        {
            // Only the first entry whose theme matches is used; the break stops the search there.
            if (_iBackgroundAudio._Theme == GameManager.pSelectedTheme)
            {
                if (_iBackgroundAudio._Ambience != null)
                {
                    SnIChannel ambChannel = SnChannel.Play(_iBackgroundAudio._Ambience, "DEFAULT_POOL", true);
                    if (ambChannel != null)
                        ambChannel.pLoop = true;
                }
                break;
            }
        }
    }


    [System.Serializable]
    public class TrackAudio
    {
        public Themes _Theme;
        public AudioClip _Ambience = null;
        public AudioClip[] _Tracks;
    }

    public void PlayBackgroundMusic()
    {
        foreach (TrackAudio _iBackgroundAudio in _BackgroundAudios)
        {
            if (_iBackgroundAudio._Theme == GameManager.pSelectedTheme)
            {
                // Track ids are treated as 1-based, so id 2 plays _Tracks[1]. Id 5 plays nothing,
                // and ids beyond the array length are skipped.
                if (GameManager.pTrackId != 5 && _iBackgroundAudio._Tracks.Length  > GameManager.pTrackId - 1)
                {
                    PlayBackgroundAudio(_iBackgroundAudio._Tracks[GameManager.pTrackId - 1]);
                }
                break;
            }
        }
    }

    public static void StopPostRace()
    {
        // Post-race music plays on Music_Pool, so stopping it stops all background music as well.
        StopBackgroundMusic();
    }

    public static void PlayPostRace()
    {
        if (mInstance._PostRace != null)
            mInstance.PlayBackgroundAudio(mInstance._PostRace);
    }

    public static void StopBackgroundMusic()
    {
        SnChannel.StopPool("Music_Pool");
	}
	
	public static void StopAmbientRacingSound()
	{
		SnChannel.StopPool("Ambient_Racing_Pool");
	}
	

	public static void PlayAmbientRacingSound()
	{
		// When no racing ambience clip is set, neither the ambience nor the theme music starts.
		if (mInstance._AmbienceRacing != null)
		{
			SnChannel.Play(mInstance._AmbienceRacing, "Ambient_Racing_Pool", true);
            	
			if (mInstance != null)
				mInstance.PlayBackgroundMusic();
		}
	}

    void PlayBackgroundAudio(AudioClip audioClip)
    {
        if (audioClip != null)
            SnChannel.Play(audioClip, "Music_Pool", true);
    }

    #endregion

}
