using UnityEngine;
using System;

public class SoundManager : MonoBehaviour 
{
	
	/// <summary>
	/// Caps both the forward and reverse engine loops.
	/// </summary>
	public float _LimitVolume = 0.3f;						// max limit on volume we want to allow while transitioning
	public float _MaxSpeedReverse = 20.0f;
	public float _MaxSpeedForward = 35.0f;	
	
	// kart
	public AudioClip _KartEngineIdle = null;   		// engine idle
	public AudioClip _KartEngineForward = null;		// engine forward
	public AudioClip _KartEngineReverse = null;			// engine reverse
	public AudioClip _KartTireScrubRight = null;		// scrub (right tire)
	public AudioClip _KartTireScrubLeft = null;		// scrub (left tire)
	public AudioClip[] _KartCrashLow = null;		//crash at low speed
	public AudioClip[] _KartCrashHigh = null;		//crash at high speed
	public AudioClip[] _KartCrashKart = null;		//crash into Kart

	// Powerup Audio
	[System.Serializable]
	public class PowerupAudios
	{
		public PowerupType _Powerup;
		public AudioClip[] _AudioClips;
	}
	public PowerupAudios[] _PowerupAudios = null;

	// GameManager Audio
	[System.Serializable]
	public class GamePlaySounds
	{
		public SoundType _SoundType;
		public AudioClip _AudioClip;
	}
	public GamePlaySounds[] _GamePlayAudios = null;

	public AudioClip[] _WinningRaceVOs = null;				//VOs played at the end of race
	public AudioClip[] _LosingRaceVOs = null;
	public AudioClip[] _NoMedalVOs = null;
	public AudioClip[] _RaceIntroVOs = null;				//VOs played at the start of race

    public AudioClip[] _PositivePowerupFeedbackVOs = null;	//VOs played on powerup feedback
    public AudioClip[] _NegativePowerupFeedbackVOs = null;
	public AudioClip[] _LapsLeft = null;					//VOs for laps left
    public AudioClip _FrankieBoostVO = null;				//VO played with the boost
    public AudioClip _CheckpointVO = null;
	
	public AudioClip[] _WinLoseSfx = null;					//winlose sfx

    public AudioClip[] _LapCompletionVOs = null;			//VOs for lap completion

	// game mode intro VOs
	[System.Serializable]
	public class GameModesIntroVOs
	{
		public GameModes _GameMode;
		public AudioClip _IntroVO;
	}
	public GameModesIntroVOs[] _GameModeIntroVOs = null;

    private AudioSource mForwardAudioSource = null;
    private AudioSource mReverseAudioSource = null;
    private AudioSource mIdleAudioSource = null;
	
	private bool mTireScrubPlaying = false;
	
	private static SoundManager mInstance = null;
	public static SoundManager pInstance
	{
		get
		{
			return mInstance;
		}
	}
	
	// use this for initialization
	void Start() 
	{
		// The first instance to start stays the shared one. pInstance is null until some instance
		// has run Start.
		if ( mInstance == null )
		{
			mInstance = this;
		}
	}
	
	public static void StopVO()
	{
		SnIChannel audChannel = SnChannel.AcquireChannel( "VO_Pool", true );				
		if ( audChannel != null )
		{
			audChannel.Stop();
		}
	}

	
	//play the vo with requested loop information
	public static void PlayVO( AudioClip audioClip, bool isLoop )
	{
		if ( audioClip != null )
		{
			SnIChannel audChannel = SnChannel.AcquireChannel( "VO_Pool", true );				
			if ( audChannel != null )
			{
				audChannel.pLoop = isLoop;
				audChannel.pClip = audioClip;
				audChannel.Play();
			}
		}
	}
	
	//play a sound.
	public static void PlaySound( AudioClip audioClip, string poolName )
	{
		SnIChannel audChannel = SnChannel.AcquireChannel( poolName, true );
		if ( audChannel != null )
		{
			audChannel.pClip = audioClip;
			audChannel.Play();
		}
	}
	
	//play a sound on the requesed pool with loop information
	AudioSource PlaySoundLooped( string poolName, AudioClip audioClip )
	{
		if ( audioClip != null )
		{
			SnIChannel audChannel = SnChannel.AcquireChannel( poolName, true );
			if ( audChannel != null )
			{
				audChannel.pLoop = true;
				audChannel.pClip = audioClip;
				audChannel.Play();
				return audChannel.pAudioSource;
			}
		}
		return null;
	}
	
	////////////////////// Player Sounds ////////////////////////////////////////
	//pool 1 is the one used to play player1 sounds, pool 2 for player2 sounds, .....
	//there is only 4 players in the game, pool is playerid + 1, playerid ranges from 0 - 3
	//keep this consistent across all player sounds. There is a limitation, only 1 powerup
	//sound is played at the same time, using PowerupPool to achieve that
	
	public static void StopPool ( uint playerId , string poolName )
	{
		// Player ids 0 to 3 map to suffixes 1 to 4. For example, ("PowerupPool", 2) gives
		// "PowerupPool3".
		string poolNameStr = poolName + (playerId+1);
		SnIChannel audChannel = SnChannel.AcquireChannel( poolNameStr, true );
		if ( audChannel != null )
		{
			audChannel.Stop();
		}		
	}
	
	public static void StopPowerupPools()
	{		
		// Indexes 1 to 4 match the PowerupPool names built from player ids 0 to 3.
		for ( int index = 1; index <= GameManager.MAX_HUMAN_PLAYERS; ++index  )
		{
			SnChannel.StopPool( "PowerupPool" + index );
		}
	}
	
	public static void PlayPowerupSound ( uint playerId , AudioClip audioClip, bool isLoop )
	{
		if ( audioClip != null )
		{
			string poolName = "PowerupPool" + ( playerId + 1 );
			SnIChannel audChannel = SnChannel.AcquireChannel( poolName, true );
			if ( audChannel != null )
			{
				audChannel.pLoop = isLoop;
				audChannel.pClip = audioClip;
				audChannel.Play();
			}
		}
	}
	
	//play the sound on the requested pool non-looped
	public static void PlaySound ( uint playerId , AudioClip audioClip )
	{
		if ( audioClip != null )
		{
			string poolName = "Pool" + ( playerId + 1 );
			SnIChannel audChannel = SnChannel.AcquireChannel( poolName, true );
			if ( audChannel != null )
			{
				audChannel.pLoop = false;
				audChannel.pClip = audioClip;
				audChannel.Play();
			}
		}
	}
	
	//sound with pool position
	public static SnIChannel PlaySound( uint playerId, Vector3 poolPos, AudioClip audioClip )
	{
		if( audioClip != null )
		{
			// The position is set before playing so the clip starts at poolPos. The channel is
			// returned so callers can reset it, or null when there is no clip.
			string poolName = "Pool" + ( playerId + 1 );
			//first set the pool position
			SnChannel.SetPosition( poolName, poolPos );
			
			//play the clip and return the channel to reset it from other places
			return SnChannel.Play( audioClip, poolName, true );
		}
		return null;
	}
	
	
	////////////////////////// engine sounds ///////////////////////////////////
	
	private void PlayIdle ( float speed )
	{
		// The looping source is acquired once and reused. Later calls only restore its volume.
		if ( mIdleAudioSource == null )
		{
			mIdleAudioSource = PlaySoundLooped( "EngineIdle", _KartEngineIdle );		
		}
		mIdleAudioSource.volume = 1.0f;
	}
	
	private void PlayReverse ( float speed )
	{
		if ( speed > _MaxSpeedReverse )
		{
			speed = _MaxSpeedReverse;
		}
		
		// With a non-negative speed this is at least 0.5, so the default 0.3 limit below always
		// sets the final volume. For example, speed 10 with max 20 gives 0.5 + 0.5 = 1.0, and the
		// source plays at 0.3.
		float volume = 0.5f + speed/_MaxSpeedReverse;
		if ( volume > 1.0f )
		{
			volume = 1.0f;
		}
	
		// Speed 10 gives 0.7 + 0.5 = 1.2, clamped to 1.0. Pitch only varies below 0.3 of the max
		// reverse speed.
		float pitch = 0.7f + speed/_MaxSpeedReverse;	
		if ( pitch > 1.0f )
		{
			pitch = 1.0f;
		}
		
		if ( mReverseAudioSource == null )
		{
			mReverseAudioSource = PlaySoundLooped( "EngineReverse", _KartEngineReverse );		
		}
		
		if ( mForwardAudioSource != null )
		{
			mForwardAudioSource.volume = 0.0f;
		}
		
		mReverseAudioSource.pitch = pitch;
		mReverseAudioSource.volume = ( volume > _LimitVolume ) ? _LimitVolume : volume;
		
		if ( mIdleAudioSource != null )
		{
			mIdleAudioSource.volume = 0.0f;
		}
	}
	
	private void PlayForward ( float speed )
	{
		// Speed 0 gives 0.5, speed 17.5 gives 0.75, and speed 35 or more gives 1.0. Speed is not
		// clamped here, so only this result is capped.
		float volume = 0.5f + speed/_MaxSpeedForward*0.5f;
		if ( volume > 1.0f )
		{
			volume = 1.0f;
		}
		
		if ( mForwardAudioSource == null )
		{
			mForwardAudioSource = PlaySoundLooped( "EngineForward", _KartEngineForward );
		}
		
		if ( mReverseAudioSource != null )
		{
			mReverseAudioSource.volume = 0.0f;
		}
		
		// Pitch reuses the volume curve before the limit is applied, so it rises from 0.5 to 1.0
		// with speed while the volume stays capped at _LimitVolume.
		mForwardAudioSource.pitch = volume;
		mForwardAudioSource.volume = ( volume > _LimitVolume ) ? _LimitVolume : volume;
		
		if ( mIdleAudioSource != null )
		{
			mIdleAudioSource.volume = 0.0f;
		}
	}
	
	bool mIsEngineSoundHaltedTemp = false;
	
	public float _TempSoundDisableDuration = 1.0f;	// disable sound for a small duration, prevents glitch
	
	float mTime = 0;
	// update is called once per frame
	void Update()
	{
		//disable engine sound for duration
		if ( mIsEngineSoundHaltedTemp == true )
		{
			mTime += Time.deltaTime;
			// The timer only advances while halted and is reset when the halt ends, so each halt
			// lasts just over _TempSoundDisableDuration.
			if ( mTime > _TempSoundDisableDuration )
			{
				mIsEngineSoundHaltedTemp = false;
				mTime = 0;
			}
		}
	}
	
	
	public void PlayEngine ( float speed, bool isReverse, bool isThrottling )
	{
		// While halted, the volumes zeroed by StopAllSounds stay at zero until Update clears the
		// flag.
		if ( mIsEngineSoundHaltedTemp == true )
		{
			return;
		}
		
		// Below 8 with no throttle, the idle loop is heard and the forward and reverse loops are
		// muted, not stopped. They are unmuted on the next forward or reverse call.
		if ( speed < 8 && isThrottling == false )
		{
			PlayIdle( speed );
			
			//stop the engine sounds, will restart it later when throttle is applied
			StopEngineSound();
		}
		else if ( isReverse == true )
		{
			PlayReverse( speed );
		}
		else
		{
			PlayForward( speed );
		}
	}
	
	
	//play the winlose sfx
	private bool mPlayingWinLose = false;
	public void PlayWinLose ( uint playerId, int winLoseIdx )
	{
		if( PlayerManager.pIsSinglePlayer == true && _WinLoseSfx != null && winLoseIdx < _WinLoseSfx.Length && _WinLoseSfx[winLoseIdx] != null )			
		{
			Debug.LogError( "Playing sound " + _WinLoseSfx[winLoseIdx].name + " : " + "Pool" + ( playerId+1) );
			SnChannel.Play( _WinLoseSfx[winLoseIdx], "SFX_Pool", true, this.gameObject );
			// This flag tells OnSnEnd to start the post-race background.
			mPlayingWinLose = true;
		}
	}
	
	public void PlayLapsLeft ( uint playerId, int lapId )
	{
		if ( _LapsLeft != null && lapId < _LapsLeft.Length && _LapsLeft[lapId] != null )
        {
            PlaySound( playerId, _LapsLeft[lapId] );
		}
	}
	
	//when powerup or boost is played - wait for some time before enabling engine and other short sounds again
	public void StopSoundTemporarily()
	{
		// Resetting the timer means a second call during a halt restarts the full duration.
		mTime = 0;
		mIsEngineSoundHaltedTemp = true;
		StopAllSounds();
	}

	public void ClearEngineSounds()
	{
		StopAllSounds();
		// The cached sources are dropped so the next PlayEngine acquires new channels instead of
		// adjusting the old ones.
		mReverseAudioSource = null;
		mForwardAudioSource = null;
		mIdleAudioSource = null;	// this is done so after level reset, engine will pitch shift properly.
	}
	
	
	private void StopAllSounds()
	{
		if ( mIdleAudioSource != null )
		{
			mIdleAudioSource.volume = 0.0f;
		}
	
		StopEngineSound();
	}
	
	public void StopEngineSound()
	{
		if ( mReverseAudioSource != null )
		{
			mReverseAudioSource.volume = 0.0f;
		}
		
		if ( mForwardAudioSource != null )
		{
			mForwardAudioSource.volume = 0.0f;
		}
	}
	
	
	////////////////////////////////////////////////////
	//speed in km/ph
	//layer - vehicle mask for vehicle, remaining is treated as wall
	//controller num is player id
	public void PlayCrashSound ( float speed, int layer, bool isSinglePlayer, int controllerNum )
	{
		if ( layer == GameUtilities.mVehicleMask )
        {
			// The int overload of Random.Range excludes the upper bound. With an empty array it
			// returns 0, so the bounds check below skips playback instead of indexing.
			int audioIdx = UnityEngine.Random.Range( 0, _KartCrashKart.Length );
			if ( audioIdx >= 0 && audioIdx < _KartCrashKart.Length )
			{
				// Only the speaker sound is limited to single player. Controller audio and rumble
				// below play in every mode.
				if ( isSinglePlayer == true )
				{
                    PlaySound((uint)controllerNum, _KartCrashKart[audioIdx] );
				}
				
				//wii mote
				WiiInputControl.PlayWiiMoteAudio( _KartCrashKart[audioIdx], controllerNum );
				WiiInputControl.PlayWiiMoteRumble( controllerNum );
			}	
		}
		else if ( speed < 25 )
		{
			int audioIdx = UnityEngine.Random.Range( 0, _KartCrashLow.Length );
			if ( audioIdx >= 0 && audioIdx < _KartCrashLow.Length )
			{
				if ( isSinglePlayer == true )
				{
                    PlaySound((uint)controllerNum, _KartCrashLow[audioIdx] );	// play at controller
				}
				
				//wii mote
				WiiInputControl.PlayWiiMoteAudio( _KartCrashLow[audioIdx], controllerNum );
				WiiInputControl.PlayWiiMoteRumble( controllerNum );
			}			
		}
		else
		{
			int audioIdx = UnityEngine.Random.Range( 0, _KartCrashHigh.Length );
			if ( audioIdx >= 0 && audioIdx < _KartCrashHigh.Length )
			{
				if ( isSinglePlayer == true )
				{
                    PlaySound((uint)controllerNum, _KartCrashHigh[audioIdx] );	// play at controller
				}
				
				//wii mote
				WiiInputControl.PlayWiiMoteAudio( _KartCrashHigh[audioIdx], controllerNum );
				WiiInputControl.PlayWiiMoteRumble( controllerNum );
			}						
		}
	}
	
	public void PlayPowerupSound ( PowerupType powerup, uint playerId, int audioClipId, bool isLoop )
	{
		foreach ( PowerupAudios pAudio in _PowerupAudios )		
		{
			// Entries whose clip array is too short for audioClipId are skipped, and the search
			// continues to later entries of the same powerup.
			if ( pAudio._Powerup == powerup && audioClipId < pAudio._AudioClips.Length )
			{
				PlayPowerupSound( playerId, pAudio._AudioClips[audioClipId], isLoop );
				break;
			}
		}
	}
	
	
	public void PlayGameplaySoundLooped ( SoundType type, uint playerId )
	{
			
		foreach ( GamePlaySounds gameplaySnd in _GamePlayAudios )
		{
			if ( gameplaySnd._SoundType == type )
			{
                string poolName = "Pool" + (playerId + 1);
				PlaySoundLooped( poolName, gameplaySnd._AudioClip );
				break;
			}
		}
	}
	
	public void PlayGameplaySound ( SoundType type, uint playerId )
	{
		foreach ( GamePlaySounds gameplaySnd in _GamePlayAudios )		
		{
			if ( gameplaySnd._SoundType == type )
			{
				PlaySound( playerId, gameplaySnd._AudioClip );
				
				//wii mote
				if ( type == SoundType.POWERUP_COLLECT )
				{
					WiiInputControl.PlayWiiMoteAudio( gameplaySnd._AudioClip, (int)playerId );
				}
				
				
				break;
			}
		}
	}
	
	public void PlayBoostBoostBoost()
	{
		if ( PlayerManager.pIsSinglePlayer == true && _FrankieBoostVO != null )
		{
			PlayVO( _FrankieBoostVO, false );
		}
	}
	
	public void StopTireScrub()
	{
		if ( mTireScrubPlaying == true )
		{
			SnChannel.StopPool( "TireLeft" );
			SnChannel.StopPool( "TireRight" );
			mTireScrubPlaying = false;
		}
	}
	
	public void PlayTireScrub( bool isLeft )
	{
		// Only one scrub side plays at a time. Switching sides needs StopTireScrub first.
		if ( PlayerManager.pIsSinglePlayer == true && mTireScrubPlaying == false )
		{
			if ( isLeft == true )
			{
				PlaySoundLooped( "TireLeft", _KartTireScrubLeft );
			}
			else
			{
				PlaySoundLooped( "TireRight", _KartTireScrubRight );
			}
			mTireScrubPlaying = true;
		}
	}
	
	//////////////////// VOs /////////////////////////
	
	public void PlayRandomVO ( AudioClip[] audioClips )
	{
		if ( audioClips != null && audioClips != null && audioClips.Length > 0 )
		{
			// The index is in the range 0 to Length - 1.
			int idx = UnityEngine.Random.Range( 0, audioClips.Length );
			PlayVO( audioClips[idx], false );
		}	
	}
	
	public void PlayWinLoseAudioVO( bool isWin )
	{
		if ( PlayerManager.pIsSinglePlayer == true )
		{
			if ( isWin == true )
			{			
				PlayRandomVO( _WinningRaceVOs );
			}
			else
			{
				PlayRandomVO( _LosingRaceVOs );
			}
		}
	}
	
	public void PlayNoMedalVO()
	{
		if( PlayerManager.pIsSinglePlayer == true )		
		{
			PlayRandomVO( _NoMedalVOs );
		}
	}
	
	//play race intro on sn_end in time trial ( i.e race start)
    //after the win/lose sfx ends, play the post race background audio
	void OnSnEnd ( SnEvent snEvent )
	{
		// The race intro is queued only in time trial, and not when this end event follows a
		// win/lose sound.
		if ( ( mPlayingWinLose == false ) && ( GameManager.pGameMode == GameModes.TIMEATTACK ) )
		{
			if ( _RaceIntroVOs != null && _RaceIntroVOs.Length > 0 )
			{
				SnChannel.Play( _RaceIntroVOs, "VO_Pool", 1, true, null );
			}
		}		
		
		// The flag set by PlayWinLose makes the next end event start the post-race background
		// once, then clears it.
		if ( mPlayingWinLose == true )
		{
			mPlayingWinLose = false;
			BackgroundAudio.PlayPostRace();
		}
	}
	
	public void PlayGameModeVO( GameModes gameMode )
	{
		if ( _GameModeIntroVOs != null && _GameModeIntroVOs.Length > 0 )
		{
			// There is no break, so every entry matching the game mode plays on VO_Pool.
			foreach ( GameModesIntroVOs introVOs in _GameModeIntroVOs )
			{
				if ( introVOs._GameMode == gameMode ) 
				{
					SnChannel.Play( introVOs._IntroVO, "VO_Pool", true, this.gameObject );
				}
			}
		}
	}
	
	//play VO on powerup feedback	
	public void PlayPowerupFeedback( bool isPositiveFeedback )
	{
		if ( PlayerManager.pIsSinglePlayer == true )		
		{
			if ( isPositiveFeedback == true )
			{	
				PlayRandomVO( _PositivePowerupFeedbackVOs );
			}
			else
			{
				PlayRandomVO( _NegativePowerupFeedbackVOs );
			}
		}
	}
	
	//play checkpoint VO
	public void PlayCheckPointVO()
	{
		if ( PlayerManager.pIsSinglePlayer == true )		
		{
            PlayVO( _CheckpointVO, false );
		}
	}
	
	//random VO for lap completion
	public void PlayLapCompletionVO()
	{
		if ( PlayerManager.pIsSinglePlayer == true )		
		{
			PlayRandomVO( _LapCompletionVOs );
		}
	}
	
	public static void PlayQueuedClips( string poolName, AudioClip[] audioClips, GameObject gameObject )
	{
		if ( audioClips != null && audioClips.Length > 0 )
		{
			SnChannel.Play( audioClips, poolName, 1, true, gameObject );
		}
	}
}
