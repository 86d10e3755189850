// Stand-in for the Unity engine: immediate-mode GUI that draws nothing; each call adds a line (kind, rect, text or texture name) to EngineHost.Draws. Buttons return false.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static int depth;
		public static bool enabled = true;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static GUISkin mSkin;
		static readonly Stack<Vector2> mGroups = new Stack<Vector2>();
		static Vector2 mOffset;

		public static GUISkin skin
		{
			get { if (mSkin == null) mSkin = new GUISkin(); return mSkin; }
			set { mSkin = value; }
		}

		internal static void ResetFrame()
		{
			matrix = Matrix4x4.identity;
			mGroups.Clear();
			mOffset = Vector2.zero;
			GUILayout.ResetFrame();
		}

		// The rect is recorded on the screen: group offsets added, then GUI.matrix applied to its corners.
		internal static void Draw(string kind, Rect r, string what)
		{
			Vector3 min = matrix.MultiplyPoint3x4(new Vector3(r.x + mOffset.x, r.y + mOffset.y, 0));
			Vector3 max = matrix.MultiplyPoint3x4(new Vector3(r.x + mOffset.x + r.width, r.y + mOffset.y + r.height, 0));
			EngineHost.AddDraw(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}, {3:0.##}, {4:0.##}) {5}", kind, min.x, min.y, max.x - min.x, max.y - min.y, what));
		}

		internal static string Describe(GUIContent c) => !string.IsNullOrEmpty(c.text) ? "\"" + c.text.Replace("\n", "\\n") + "\"" : "[none]";
		internal static string Describe(Texture t) => t != null ? "[" + t.name + "]" : "[none]";

		public static void Label(Rect r, string text) => Draw("Label", r, Describe(new GUIContent(text)));
		public static void Label(Rect r, Texture image) => Draw("Label", r, Describe(image));
		/// <summary>
		/// Unlike Unity, where the style sets how the text is drawn, this stub ignores the style
		/// argument.
		/// </summary>
		public static void Label(Rect r, string text, GUIStyle style) => Label(r, text);

		public static void Box(Rect r, string text) => Draw("Box", r, Describe(new GUIContent(text)));
		public static void Box(Rect r, string text, GUIStyle style) => Draw("Box", r, string.IsNullOrEmpty(text) && style != null && style.normal.background != null ? Describe(style.normal.background) : Describe(new GUIContent(text)));

		/// <summary>
		/// Unlike Unity, where a button returns true on the frame it is clicked, this stub returns
		/// false every time.
		/// </summary>
		public static bool Button(Rect r, string text) { Draw("Button", r, Describe(new GUIContent(text))); return false; }

		public static bool RepeatButton(Rect r, string text) { Draw("RepeatButton", r, Describe(new GUIContent(text))); return false; }

		/// <summary>
		/// Unlike Unity, where the returned string carries the user's edits, this stub hands back
		/// the given text unchanged.
		/// </summary>
		public static string TextField(Rect r, string text) { Draw("TextField", r, Describe(new GUIContent(text))); return text; }

		public static void DrawTexture(Rect r, Texture image) => Draw("DrawTexture", r, Describe(image));
		/// <summary>
		/// The scale mode and alpha blending are ignored here, unlike in Unity, where they decide
		/// how the texture fills the rect.
		/// </summary>
		public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend) => DrawTexture(r, image);

		public static void BeginGroup(Rect r)
		{
			mGroups.Push(mOffset);
			mOffset = new Vector2(mOffset.x + r.x, mOffset.y + r.y);
		}

		public static void EndGroup()
		{
			if (mGroups.Count > 0)
				mOffset = mGroups.Pop();
		}

		public static Rect Window(int id, Rect r, WindowFunction func, string text) => Window(id, r, func, new GUIContent(text));
		public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content)
		{
			Draw("Window", r, Describe(content));
			BeginGroup(r);
			GUILayout.BeginArea(new Rect(0, 0, r.width, r.height));
			func(id);
			GUILayout.EndArea();
			EndGroup();
			return r;
		}

		/// <summary>
		/// Unlike Unity, where this lets the user move the window by dragging it, the body here is
		/// empty.
		/// </summary>
		public static void DragWindow() { }
	}

	public static class GUILayout
	{
		struct Area { public Rect rect; public float y; }
		static readonly Stack<Area> mAreas = new Stack<Area>();
		static Area mArea = new Area { rect = new Rect(0, 0, Screen.width, Screen.height) };

		internal static void ResetFrame()
		{
			mAreas.Clear();
			mArea = new Area { rect = new Rect(0, 0, Screen.width, Screen.height) };
		}

		internal static Rect Next(GUIContent content, GUIStyle style)
		{
			Vector2 size = (style ?? new GUIStyle()).CalcSize(content);
			Rect r = new Rect(mArea.rect.x, mArea.rect.y + mArea.y, style != null && style.fixedWidth > 0 ? size.x : mArea.rect.width, size.y);
			mArea.y += size.y;
			return r;
		}

		public static void BeginArea(Rect r)
		{
			mAreas.Push(mArea);
			mArea = new Area { rect = r };
		}

		public static void EndArea()
		{
			if (mAreas.Count > 0)
				mArea = mAreas.Pop();
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition) => scrollPosition;
		public static void EndScrollView() { }

		public static void Label(string text) => GUI.Label(Next(new GUIContent(text), GUI.skin.label), text);
		public static void Box(string text) => GUI.Box(Next(new GUIContent(text), GUI.skin.box), text);
	}

	public static class GUILayoutUtility
	{
		public static Rect GetRect(GUIContent content, GUIStyle style) => GUILayout.Next(content, style);
	}
}
