// Stand-in for the Unity engine: a layer mask; layer names beyond Unity's built-in ones get ids from 8 up, in the order they are first asked for, unless the host names a layer as the project's settings do (SetName).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly List<string> sNames = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "" };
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

		public static int NameToLayer(string name)
		{
			if (string.IsNullOrEmpty(name))
				return -1;
			int i = sNames.IndexOf(name);
			if (i < 0 && sNames.Count < 32)
			{
				i = sNames.Count;
				sNames.Add(name);
			}
			return i;
		}
	}
}
