// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI that records what was drawn this
// frame for the host, and textures and styles. A Button or Toggle answers a touch that ends inside
// its rect this frame (GUI rects are top-left based); one touch works one control.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>Lower depth is on top: its OnGUI runs first next frame and takes the touch first.</summary>
		public static int depth;
		public static List<Drawn> drawn = new List<Drawn>();
		internal static bool used;

		public class Drawn
		{
			public string kind, text, style;
			public Rect rect;
		}

		static void Record(string kind, string text, string style, Rect rect)
		{
			drawn.Add(new Drawn { kind = kind, text = text, style = style, rect = rect });
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("label", text, style.name, position);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", null, image.name, position);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("button", text, style.name, position);
			return Tapped(position);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			Record("toggle", value ? "on" : "off", style.name, position);
			return Tapped(position) ? !value : value;
		}

		static bool Tapped(Rect position)
		{
			if (used) return false;
			foreach (Touch t in Input.touches)
				if (t.phase == TouchPhase.Ended && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
					return used = true;
			return false;
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public enum FilterMode { Point, Bilinear }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public FilterMode filterMode = FilterMode.Bilinear;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
