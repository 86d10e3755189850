// Stand-in for the Unity engine: a component that can be switched off; the switch drives OnEnable and OnDisable.

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				EngineHost.Refresh(this);
			}
		}
	}
}
