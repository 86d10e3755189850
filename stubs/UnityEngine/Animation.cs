// Stand-in for the Unity engine: animations that move nothing. A state is made the first time a name is used (1 s long unless the host sets length); its time is worked out from Time.time when read.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		internal Animation mOwner;
		internal bool mPlaying;
		internal float mEndStamp;
		float mBase, mStamp, mSpeed = 1f;

		public string name { get; internal set; }
		public float length { get; set; } = 1f;
		public WrapMode wrapMode = WrapMode.Default;
		public int layer;

		public float speed
		{
			get { return mSpeed; }
			set { Rebase(); mSpeed = value; }
		}

		public float time
		{
			get { Evaluate(); return mPlaying ? mBase + (Time.time - mStamp) * mSpeed : mBase; }
			set { Evaluate(); mBase = value; mStamp = Time.time; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		public bool enabled
		{
			get { Evaluate(); return mPlaying; }
			set { if (value) Start(); else Stop(false); }
		}

		void Rebase()
		{
			mBase = time;
			mStamp = Time.time;
		}

		internal void Start()
		{
			Rebase();
			mPlaying = true;
		}

		internal void Stop(bool rewind)
		{
			Rebase();
			mPlaying = false;
			if (rewind)
				mBase = 0f;
		}

		// Once (and Default, which falls back to the Animation's mode, Once if unset) stops and rewinds at the end; the other modes run on.
		internal void Evaluate()
		{
			if (!mPlaying || mSpeed == 0f)
				return;
			WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : mOwner.wrapMode;
			if (mode != WrapMode.Default && mode != WrapMode.Once)
				return;
			float end = mSpeed > 0f ? length : 0f;
			float t = mBase + (Time.time - mStamp) * mSpeed;
			if (mSpeed > 0f ? t >= end : t <= end)
			{
				mEndStamp = mStamp + (end - mBase) / mSpeed;
				mPlaying = false;
				mBase = 0f;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> mStates = new List<AnimationState>();
		readonly List<KeyValuePair<string, float>> mQueue = new List<KeyValuePair<string, float>>();
		public WrapMode wrapMode = WrapMode.Default;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = mStates.Find(x => x.name == name);
				if (s == null)
				{
					s = new AnimationState { name = name, mOwner = this };
					mStates.Add(s);
				}
				return s;
			}
		}

		// Starts queued states once nothing else plays, from the moment the last one ended.
		void RunQueue()
		{
			while (mQueue.Count > 0)
			{
				float end = mQueue[0].Value;
				foreach (AnimationState s in mStates)
				{
					if (s.enabled)
						return;
					end = Mathf.Max(end, s.mEndStamp);
				}
				AnimationState next = this[mQueue[0].Key];
				mQueue.RemoveAt(0);
				StopAll(next);
				next.Start();
				next.time = (Time.time - end) * next.speed;
			}
		}

		void StopAll(AnimationState except)
		{
			foreach (AnimationState s in mStates)
				if (s != except)
					s.Stop(true);
		}

		public bool isPlaying
		{
			get
			{
				RunQueue();
				return mStates.Exists(s => s.enabled);
			}
		}

		public bool IsPlaying(string name)
		{
			RunQueue();
			return this[name].enabled;
		}

		public bool Play() => Play(mStates.Count > 0 ? mStates[0].name : "Default");

		public bool Play(string name)
		{
			RunQueue();
			mQueue.Clear();
			AnimationState s = this[name];
			StopAll(s);
			s.Start();
			return true;
		}

		public void CrossFade(string name, float fadeLength) => Play(name);

		public void PlayQueued(string name)
		{
			mQueue.Add(new KeyValuePair<string, float>(name, Time.time));
			RunQueue();
		}

		public void Stop()
		{
			mQueue.Clear();
			StopAll(null);
		}

		public void Stop(string name) => this[name].Stop(true);

		public IEnumerator GetEnumerator() => mStates.GetEnumerator();
	}
}
