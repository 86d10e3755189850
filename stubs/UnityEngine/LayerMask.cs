// Stand-in for the Unity engine: a layer mask; beyond Unity's built-in layer names, a layer has a name only if the host names it as the project's settings do (SetName).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] sBuiltIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };
		static readonly List<string> sNames = new List<string>(sBuiltIn);
		int mValue;

		public int value { get { return mValue; } set { mValue = value; } }

		public static implicit operator int(LayerMask m) { return m.mValue; }
		public static implicit operator LayerMask(int v) { LayerMask m; m.mValue = v; return m; }

		// Stand-in only: the host gives a layer its name from the project's settings.
		public static void SetName(int layer, string name)
		{
			int old = sNames.IndexOf(name);
			if (old >= 0)
				sNames[old] = "";
			while (sNames.Count <= layer)
				sNames.Add("");
			sNames[layer] = name;
		}

		// Stand-in only: EngineHost.Reset puts back the built-in names alone.
		internal static void Reset()
		{
			sNames.Clear();
			sNames.AddRange(sBuiltIn);
		}

		// As in Unity, -1 for a name that no layer has.
		public static int NameToLayer(string name)
		{
			if (string.IsNullOrEmpty(name))
				return -1;
			return sNames.IndexOf(name);
		}
	}
}
