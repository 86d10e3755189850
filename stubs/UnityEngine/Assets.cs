// Stand-in for the Unity engine: asset bundles and text assets as plain holders of what the host puts in them.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public Object mainAsset;
		readonly List<Object> mAssets;

		// Stand-in only: a bundle holding the host's objects.
		public AssetBundle(Object mainAsset, params Object[] assets)
		{
			this.mainAsset = mainAsset;
			mAssets = new List<Object>(assets);
		}

		public Object Load(string name) => Load(name, typeof(Object));
		public Object Load(string name, Type type) => mAssets.Find(o => o.name == name && type.IsInstanceOfType(o));
		public Object[] LoadAll() => mAssets.ToArray();
		public Object[] LoadAll(Type type) => mAssets.FindAll(o => type.IsInstanceOfType(o)).ToArray();
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; private set; }
		public string text => Encoding.UTF8.GetString(bytes);

		// Stand-in only: Resources.Load makes the asset from the file's raw bytes.
		public TextAsset(byte[] bytes) { this.bytes = bytes; }
	}
}
