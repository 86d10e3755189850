// Stand-in for the Unity engine: instead of a screen, the frame's GUI draws are kept as lines of text that the host can read.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public static readonly List<string> Draws = new List<string>();

		internal static void ClearDraws()
		{
			Draws.Clear();
			GUI.ResetFrame();
		}

		internal static void AddDraw(string what)
		{
			Draws.Add(what);
		}
	}
}
