using UnityEngine;

/// <summary>
/// A channel of a sound pool: one AudioSource that plays a clip or a queue of clips.
/// </summary>
public interface SnIChannel
{
	AudioSource pAudioSource { get; }
	AudioClip pClip { get; set; }
	bool pLoop { get; set; }
	void Play();
	void Stop();
	void Resume();
}
