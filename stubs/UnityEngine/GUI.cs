// A stand-in for Unity's engine (UnityEngine): immediate-mode GUI that records what each frame drew
// for the host, and answers a click the host posts on a button's text or a tap on a screen point.
using System;
using System.Linq;

namespace UnityEngine
{
	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public RectOffset overflow = new RectOffset();
		public GUIStyle() { }
		public GUIStyle(string name) { this.name = name; }

		// A string names a style of the current skin.
		public static implicit operator GUIStyle(string name)
		{
			GUIStyle style = GUI.skin == null ? null : GUI.skin.customStyles.FirstOrDefault(s => s.name == name);
			return style ?? new GUIStyle(name);
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle button = new GUIStyle("button");
	}

	// One thing drawn in a frame: its kind, its place on the screen, its text and whether it was enabled.
	public class GUIRecord
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public bool Enabled;
		public override string ToString() { return Kind + " \"" + Text + "\" " + Rect + (Enabled ? string.Empty : " (disabled)"); }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static bool enabled = true;
		public static GUISkin skin;
		static Vector2 origin;

		static GUIRecord Record(string kind, Rect rect, string text)
		{
			GUIRecord r = new GUIRecord { Kind = kind, Rect = new Rect(rect.x + origin.x, rect.y + origin.y, rect.width, rect.height), Text = text, Enabled = enabled };
			Host.Drawn.Add(r);
			return r;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = Record("Button", position, text).Rect;
			Vector2? t = Host.tap;
			bool tapped = t.HasValue && t.Value.x >= r.x && t.Value.x < r.x + r.width && t.Value.y >= r.y && t.Value.y < r.y + r.height;
			if (!enabled || (Host.click != text && !tapped))
				return false;
			Host.click = null;
			Host.tap = null;
			return true;
		}
		public static bool Button(Rect position, string text) { return Button(position, text, skin == null ? null : skin.button); }

		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text); }
		public static void Label(Rect position, string text) { Label(position, text, null); }

		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, image ? image.name : string.Empty); }

		// Calls the window function with coordinates inside the window.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Record("Window", clientRect, text);
			Vector2 outer = origin;
			origin = new Vector2(outer.x + clientRect.x, outer.y + clientRect.y);
			try { func(id); }
			finally { origin = outer; }
			return clientRect;
		}
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, text, null); }
	}
}
