// Stand-in for the Unity engine: silent audio. A source counts as playing for its clip's length (or on while looping), worked out from Time.time when read.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		// Stand-in only: a blank clip with a name and a length in seconds, for the host.
		public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, maxVolume = 1f;
		public bool loop;
		bool mPlaying, mPaused;
		float mBase, mStamp;

		float Raw => mPlaying ? mBase + (Time.time - mStamp) * Mathf.Abs(pitch) : mBase;

		public bool isPlaying
		{
			get
			{
				if (mPlaying && !loop && (clip == null || Raw >= clip.length))
					Stop();
				return mPlaying;
			}
		}

		public float time
		{
			get { return isPlaying && loop && clip != null && clip.length > 0f ? Raw % clip.length : Raw; }
			set { mBase = value; mStamp = Time.time; }
		}

		public void Play()
		{
			if (!mPaused)
				mBase = 0f;
			mPaused = false;
			mStamp = Time.time;
			mPlaying = clip != null;
		}

		public void Stop()
		{
			mPlaying = mPaused = false;
			mBase = 0f;
		}

		public void Pause()
		{
			if (!isPlaying)
				return;
			mBase = Raw;
			mPlaying = false;
			mPaused = true;
		}
	}
}
