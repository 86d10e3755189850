// Stand-in for the Unity engine: GUI skins, styles and contents as plain data; text is measured at 8 pixels a character and 16 a line.
namespace UnityEngine
{
	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle button = new GUIStyle { name = "button" };

		public GUIStyle GetStyle(string styleName)
		{
			// Only box, label and button are searched here, so any other style name falls through
			// to the warning. Unity's skin also holds toggle, text field, window and custom
			// styles.
			foreach (GUIStyle s in new[] { box, label, button })
				if (string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase))
					return s;
			Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return new GUIStyle { name = styleName };
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), hover = new GUIStyleState();
		public TextAnchor alignment;
		public float fixedWidth, fixedHeight;
		public bool wordWrap;

		public float lineHeight => 16f;

		public Vector2 CalcSize(GUIContent content)
		{
			float w = 0f, h = 0f;
			if (!string.IsNullOrEmpty(content.text))
			{
				string[] lines = content.text.Split('\n');
				foreach (string l in lines)
					w = Mathf.Max(w, l.Length * 8f);
				h = lines.Length * lineHeight;
			}
			return new Vector2(fixedWidth > 0 ? fixedWidth : w, fixedHeight > 0 ? fixedHeight : h);
		}

		public static implicit operator GUIStyle(string styleName) => GUI.skin.GetStyle(styleName);
	}

	public class GUIContent
	{
		public string text = "";

		public GUIContent(string text) { this.text = text; }
	}
}
