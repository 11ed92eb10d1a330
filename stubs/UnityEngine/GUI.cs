// Stand-in for the Unity engine: immediate-mode GUI. Box, Button, SelectionGrid and scroll views
// record what is drawn each frame; a click queued by the host makes the button or grid cell under
// it return true once, in the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	/// <summary>A blank placeholder of a given size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public GUIStyleState normal = new GUIStyleState();
		public float fixedWidth;
		public float fixedHeight;
	}

	public class GUISkin : Object
	{
		public GUIStyle verticalScrollbar = new GUIStyle { name = "verticalscrollbar" };
		public GUIStyle verticalScrollbarThumb = new GUIStyle { name = "verticalscrollbarthumb" };
	}

	/// <summary>One thing drawn in a frame: kind is box, button or cell.</summary>
	public class GUIEntry
	{
		public string kind;
		public Rect rect;
		public string text;
		public string texture;
		public string style;
		public bool selected;

		public override string ToString()
		{
			string what = texture != null ? "[" + texture + "]" : "\"" + text + "\"";
			return kind + (selected ? "*" : "") + " " + what + " style=" + style + " at " + rect.x + "," + rect.y;
		}
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		static List<GUIEntry> drawing = new List<GUIEntry>();
		static readonly Stack<(Vector2 offset, Rect clip)> views = new Stack<(Vector2, Rect)>();
		static Vector2? queuedClick;
		static Vector2? click;

		/// <summary>What the GUI drew in the last whole frame.</summary>
		public static List<GUIEntry> Drawn { get; private set; } = new List<GUIEntry>();

		/// <summary>Driver: queues a click on the button or cell drawn last frame whose text or style name is given.</summary>
		public static bool ClickOn(string textOrStyle)
		{
			foreach (GUIEntry e in Drawn)
			{
				if (e.kind == "box" || (e.text != textOrStyle && e.style != textOrStyle)) continue;
				queuedClick = e.rect.center;
				return true;
			}
			return false;
		}

		internal static void Reset()
		{
			skin = new GUISkin();
			drawing = new List<GUIEntry>();
			Drawn = new List<GUIEntry>();
			views.Clear();
			queuedClick = click = null;
		}

		internal static void BeginFrame()
		{
			drawing = new List<GUIEntry>();
			views.Clear();
			click = queuedClick;
			queuedClick = null;
		}

		internal static void EndFrame()
		{
			Drawn = drawing;
			click = null;
		}

		static Rect Place(Rect position)
		{
			if (views.Count == 0) return position;
			Vector2 offset = views.Peek().offset;
			return new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
		}

		static bool Clicked(Rect absolute)
		{
			if (click == null || !absolute.Contains(click.Value)) return false;
			if (views.Count > 0 && !views.Peek().clip.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		static GUIEntry Record(string kind, Rect position, string text, Texture texture, GUIStyle style)
		{
			GUIEntry e = new GUIEntry
			{
				kind = kind, rect = Place(position), text = text,
				texture = texture != null ? texture.name : text == null ? "none" : text.Length == 0 && style != null && style.normal.background != null ? style.normal.background.name : null,
				style = style == null ? string.Empty : style.name
			};
			drawing.Add(e);
			return e;
		}

		public static void Box(Rect position, string text, GUIStyle style) { Record("box", position, text, null, style); }

		public static void Box(Rect position, Texture image, GUIStyle style) { Record("box", position, null, image, style); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Clicked(Record("button", position, text, null, style).rect);
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Rect clip = Place(position);
			views.Push((new Vector2(clip.x - scrollPosition.x, clip.y - scrollPosition.y), clip));
			return scrollPosition;
		}

		public static void EndScrollView() { views.Pop(); }

		/// <summary>Lays the texts out in rows of xCount cells; returns the clicked cell, else the selected one.</summary>
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
		{
			int rows = (texts.Length + xCount - 1) / xCount;
			float w = position.width / xCount;
			float h = rows == 0 ? 0 : position.height / rows;
			int result = selected;
			for (int i = 0; i < texts.Length; i++)
			{
				Rect cell = new Rect(position.x + (i % xCount) * w, position.y + (i / xCount) * h, w, h);
				GUIEntry e = Record("cell", cell, texts[i], null, style);
				e.selected = i == selected;
				if (Clicked(e.rect)) result = i;
			}
			return result;
		}
	}
}
