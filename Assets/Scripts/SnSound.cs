using UnityEngine;

/// <summary>
/// A clip with its settings, played on a channel of the settings' pool.
/// </summary>
[System.Serializable]
public class SnSound : SnISound
{
	public AudioClip _AudioClip;
	public SnSettings _Settings;

	public SnSound(AudioClip inClip, SnSettings inSettings)
	{
		_AudioClip = inClip;
		_Settings = inSettings;
	}

	public SnIChannel Play()
	{
		return Play(false);
	}

	/// <summary>
	/// Null when every channel of the pool is busy and inForce is false.
	/// </summary>
	public SnIChannel Play(bool inForce)
	{
		SnIChannel channel = SnChannel.Play(_AudioClip, _Settings._Pool, inForce);
		if (channel != null)
		{
			channel.pAudioSource.volume = _Settings._Volume;
			channel.pAudioSource.maxVolume = _Settings._MaxVolume;
			channel.pAudioSource.pitch = _Settings._Pitch;
		}
		return channel;
	}
}
