// Stand-in for the Unity engine: what a coroutine can wait on; EngineHost steps coroutines once a frame after Update.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour mOwner;
		internal readonly IEnumerator mRoutine;
		internal readonly string mName;
		internal Coroutine mWait;
		internal float mWake = -1f;
		internal int mFrame;
		internal bool mDone;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			mOwner = owner;
			mRoutine = routine;
			mName = name;
		}
	}
}
