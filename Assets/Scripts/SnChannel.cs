using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sound channel: an AudioSource in a pool named by _Pool. A scene may place channels (with a
/// queue of clips in _ClipQueue); a pool that has none gets one made on first use, kept through
/// level loads. When a clip ends by itself, OnSnEnd(SnEvent) is sent to the target given to Play.
/// </summary>
public class SnChannel : MonoBehaviour, SnIChannel
{
	public string _Pool = "DEFAULT_POOL";
	public AudioClip[] _ClipQueue;

	private static List<SnChannel> mChannels = new List<SnChannel>();

	private AudioSource mAudioSource;
	private AudioClip[] mQueue;
	private int mQueueIndex = 0;
	private int mQueuePasses = 0;
	private GameObject mEventTarget;
	private bool mPlaying = false;
	private bool mPaused = false;

	public AudioSource pAudioSource
	{
		get { return mAudioSource; }
	}

	public AudioClip pClip
	{
		get { return mAudioSource.clip; }
		set
		{
			mAudioSource.clip = value;
			mQueue = null;
			mEventTarget = null;
		}
	}

	public bool pLoop
	{
		get { return mAudioSource.loop; }
		set { mAudioSource.loop = value; }
	}

	void Awake()
	{
		mAudioSource = (AudioSource)GetComponent(typeof(AudioSource));
		if (mAudioSource == null)
		{
			mAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		}
		mChannels.Add(this);
	}

	void OnDestroy()
	{
		mChannels.Remove(this);
	}

	void Update()
	{
		if (!mPlaying || mPaused || mAudioSource.isPlaying)
		{
			return;
		}
		mPlaying = false;
		SnEvent snEvent = new SnEvent();
		snEvent.mType = SnEventType.END;
		snEvent.mPool = _Pool;
		snEvent.mChannel = name;
		snEvent.mClip = mAudioSource.clip;
		GameObject target = mEventTarget;
		if (mQueue != null)
		{
			mQueueIndex++;
			if (mQueueIndex >= mQueue.Length && --mQueuePasses > 0)
			{
				mQueueIndex = 0;
			}
			if (mQueueIndex < mQueue.Length)
			{
				Play();
			}
			else
			{
				mQueueIndex = 0;
				mEventTarget = null;
			}
		}
		else
		{
			mEventTarget = null;
		}
		if (target != null)
		{
			target.SendMessage("OnSnEnd", snEvent, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Plays the clip, or the queue from its current clip.
	/// </summary>
	public void Play()
	{
		if (mQueue != null)
		{
			mAudioSource.clip = mQueue[mQueueIndex];
		}
		mAudioSource.Stop();
		mAudioSource.Play();
		mPlaying = true;
		mPaused = false;
	}

	public void Stop()
	{
		mAudioSource.Stop();
		mPlaying = false;
		mPaused = false;
	}

	public void Resume()
	{
		if (mPaused)
		{
			mAudioSource.Play();
			mPaused = false;
		}
	}

	public void ResetQueueIndex()
	{
		mQueueIndex = 0;
	}

	private void Pause()
	{
		if (mPlaying && !mPaused)
		{
			mAudioSource.Pause();
			mPaused = true;
		}
	}

	/// <summary>
	/// The pool's channels, a new one when it has none.
	/// </summary>
	private static List<SnChannel> GetPool(string inPool)
	{
		List<SnChannel> pool = new List<SnChannel>();
		foreach (SnChannel channel in mChannels)
		{
			if (channel != null && channel._Pool == inPool)
			{
				pool.Add(channel);
			}
		}
		if (pool.Count == 0)
		{
			GameObject go = new GameObject("SnChannel " + inPool);
			DontDestroyOnLoad(go);
			SnChannel channel = (SnChannel)go.AddComponent(typeof(SnChannel));
			channel._Pool = inPool;
			pool.Add(channel);
		}
		return pool;
	}

	/// <summary>
	/// A channel of the pool that is not playing; with inForce, a busy one when all are busy, else null.
	/// </summary>
	public static SnIChannel AcquireChannel(string inPool, bool inForce)
	{
		List<SnChannel> pool = GetPool(inPool);
		foreach (SnChannel channel in pool)
		{
			if (!channel.mPlaying)
			{
				return channel;
			}
		}
		return inForce ? pool[0] : null;
	}

	public static SnIChannel Play(AudioClip inClip, string inPool, bool inForce)
	{
		return Play(inClip, inPool, inForce, null);
	}

	public static SnIChannel Play(AudioClip inClip, string inPool, bool inForce, GameObject inEventTarget)
	{
		SnChannel channel = (SnChannel)AcquireChannel(inPool, inForce);
		if (channel != null)
		{
			channel.pLoop = false;
			channel.pClip = inClip;
			channel.mEventTarget = inEventTarget;
			channel.Play();
		}
		return channel;
	}

	/// <summary>
	/// Plays the clips one after the other, inPasses times through.
	/// </summary>
	public static SnIChannel Play(AudioClip[] inClips, string inPool, int inPasses, bool inForce, GameObject inEventTarget)
	{
		SnChannel channel = (SnChannel)AcquireChannel(inPool, inForce);
		if (channel != null)
		{
			channel.pLoop = false;
			channel.PlayQueue(inClips, inPasses);
			channel.mEventTarget = inEventTarget;
		}
		return channel;
	}

	/// <summary>
	/// Plays each channel's own queue from its current clip.
	/// </summary>
	public static void PlayPool(string inPool)
	{
		foreach (SnChannel channel in GetPool(inPool))
		{
			if (channel._ClipQueue != null && channel._ClipQueue.Length > 0)
			{
				if (channel.mQueue != channel._ClipQueue)
				{
					channel.mQueueIndex = 0;
				}
				channel.mQueue = channel._ClipQueue;
				channel.mQueuePasses = 1;
				channel.Play();
			}
		}
	}

	public static void StopPool(string inPool)
	{
		foreach (SnChannel channel in GetPool(inPool))
		{
			channel.Stop();
		}
	}

	public static void SetPosition(string inPool, Vector3 inPosition)
	{
		foreach (SnChannel channel in GetPool(inPool))
		{
			channel.transform.position = inPosition;
		}
	}

	public static void PauseAll()
	{
		foreach (SnChannel channel in mChannels)
		{
			if (channel != null)
			{
				channel.Pause();
			}
		}
	}

	public static void ResumeAll()
	{
		foreach (SnChannel channel in mChannels)
		{
			if (channel != null)
			{
				channel.Resume();
			}
		}
	}

	private void PlayQueue(AudioClip[] inClips, int inPasses)
	{
		mQueue = inClips;
		mQueueIndex = 0;
		mQueuePasses = inPasses;
		Play();
	}
}
