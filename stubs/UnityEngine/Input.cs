// Stand-in for the Unity engine's input: the host sets keys, mouse buttons, named buttons and axes; EngineHost latches them at
// the start of each frame, so GetKeyDown and GetKeyUp are true for the one frame after a change.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<object> sHeld = new HashSet<object>(), sNow = new HashSet<object>(), sDown = new HashSet<object>(), sUp = new HashSet<object>();
		static readonly Dictionary<string, float> sAxes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }

		public static void SetKey(KeyCode key, bool down) { Set(key, down); }
		public static void SetMouseButton(int button, bool down) { Set(KeyCode.Mouse0 + button, down); }
		public static void SetButton(string buttonName, bool down) { Set(buttonName, down); }
		public static void SetAxis(string axisName, float value) { sAxes[axisName] = value; }

		static void Set(object key, bool down)
		{
			if (down)
				sHeld.Add(key);
			else
				sHeld.Remove(key);
		}

		public static bool GetKey(KeyCode key) { return sNow.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return sUp.Contains(key); }
		public static bool GetMouseButton(int button) { return sNow.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return sUp.Contains(KeyCode.Mouse0 + button); }
		public static bool GetButtonUp(string buttonName) { return sUp.Contains(buttonName); }

		public static float GetAxis(string axisName)
		{
			float v;
			return sAxes.TryGetValue(axisName, out v) ? v : 0f;
		}

		/// <summary>
		/// Unlike Unity, where every button also reads as released for one frame after this call,
		/// GetKey still reports held keys here. Cleared axes also stay 0 until the host sets them
		/// again, not just for one frame.
		/// </summary>
		public static void ResetInputAxes()
		{
			sDown.Clear();
			sUp.Clear();
			sAxes.Clear();
		}

		internal static void Latch()
		{
			sDown.Clear();
			sUp.Clear();
			foreach (object k in sHeld)
				if (!sNow.Contains(k))
					sDown.Add(k);
			foreach (object k in sNow)
				if (!sHeld.Contains(k))
					sUp.Add(k);
			sNow.Clear();
			sNow.UnionWith(sHeld);
		}

		internal static void Reset()
		{
			sHeld.Clear();
			sNow.Clear();
			sDown.Clear();
			sUp.Clear();
			sAxes.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Plus = 43,
		Minus = 45,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		Mouse0 = 323, Mouse1, Mouse2
	}
}
