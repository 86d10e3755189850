using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The host's part in the tests: a clean engine and game state, the items a scene's screens hold, and the player's presses.
public static class TestHost
{
	static List<KeyValuePair<FieldInfo, object>> sStatics;

	// Destroys every object and puts the game's static fields back to their values at start-up.
	public static void Reset()
	{
		EngineHost.Reset();
		EngineHost.LevelLoader = null;
		UtPersistentTypes.ClearAll();
		if (sStatics == null)
		{
			sStatics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type type in typeof(UiInterface).Assembly.GetTypes())
			{
				if (type.IsGenericTypeDefinition)
					continue;
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsLiteral && !field.IsInitOnly)
						sStatics.Add(new KeyValuePair<FieldInfo, object>(field, Copy(field.GetValue(null))));
			}
		}
		foreach (KeyValuePair<FieldInfo, object> pair in sStatics)
			pair.Key.SetValue(null, Copy(pair.Value));
	}

	// Arrays and lists are copied so that what a test writes into them is not seen by the next one.
	static object Copy(object value)
	{
		if (value is Array)
			return ((Array)value).Clone();
		if (value is IList && value.GetType().IsGenericType)
			return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	// An item of a screen, with a blank bitmap of its size; children are placed relative to it.
	public static UiItemInfo Item(string name, UiItemType type, float x, float y, float w, float h, params UiItemInfoC[] children)
	{
		UiItemInfo info = new UiItemInfo();
		info._Name = name;
		info._Type = type;
		info._Pos = new Vector2(x, y);
		info._Bitmap = new Texture2D((int)w, (int)h);
		info._Bitmap.name = name;
		info._ChildItems = children;
		return info;
	}

	// A GameObject with the screen script T holding these items, woken as a scene load wakes it.
	public static T Screen<T>(string name, params UiItemInfo[] items) where T : Component
	{
		EngineHost.BeginLayout();
		GameObject go = new GameObject(name);
		T screen = go.AddComponent<T>();
		UiInterface ui = screen as UiInterface;
		if (ui != null)
			ui._ItemInfo = items;
		EngineHost.EndLayout();
		return screen;
	}

	// Holds a button of a remote for one frame, then lets it go for one frame.
	public static void Press(int channel, WiiButton button)
	{
		WiiInput.SetButtons(channel, (uint)button);
		EngineHost.Frame();
		WiiInput.SetButtons(channel, 0);
		EngineHost.Frame();
	}

	// What the last frame drew, one line a draw.
	public static string Draws()
	{
		return string.Join("\n", EngineHost.Draws.ToArray());
	}
}
