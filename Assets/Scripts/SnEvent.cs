/*
 * Sound event record: an action type plus pool, channel and trigger names and a clip.
 */
using UnityEngine;

public enum SnEventType
{
	NONE,
	PLAY,
	PAUSE,
	STOP,
	END,
	END_QUEUE,
	TRIGGER
}

public struct SnEvent
{
	public SnEventType	mType;
	public string			mPool;
	public string			mChannel;
	public string			mTrigger;
	public AudioClip		mClip;
}
