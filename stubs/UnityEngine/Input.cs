// Stand-in for the Unity engine: Input and Event. The host presses and releases keys; a key's
// down and up hold for one frame; buttons and the horizontal axis go through a button-to-key table.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly List<KeyCode> toPress = new List<KeyCode>();
		static readonly List<KeyCode> toRelease = new List<KeyCode>();

		/// <summary>The project's input settings: button name to key.</summary>
		public static readonly Dictionary<string, KeyCode> Buttons = new Dictionary<string, KeyCode>();

		/// <summary>Driver: the key goes down at the start of the next frame.</summary>
		public static void Press(KeyCode key) { toPress.Add(key); }

		/// <summary>Driver: the key comes up at the start of the next frame.</summary>
		public static void Release(KeyCode key) { toRelease.Add(key); }

		internal static void BeginFrame()
		{
			foreach (KeyCode k in toRelease)
				if (held.Remove(k)) up.Add(k);
			foreach (KeyCode k in toPress)
				if (held.Add(k)) down.Add(k);
			toPress.Clear();
			toRelease.Clear();
			Event.current.keyCode = KeyCode.None;
			foreach (KeyCode k in down) Event.current.keyCode = k;
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			toPress.Clear();
			toRelease.Clear();
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool anyKeyDown { get { return down.Count > 0; } }

		public static bool GetButtonDown(string buttonName)
		{
			return Buttons.TryGetValue(buttonName, out KeyCode key) && down.Contains(key);
		}

		/// <summary>"Horizontal": -1 while its negative key is held, 1 for the positive one.</summary>
		public static float GetAxisRaw(string axisName)
		{
			float value = 0;
			if (Buttons.TryGetValue(axisName + "-", out KeyCode negative) && held.Contains(negative)) value -= 1;
			if (Buttons.TryGetValue(axisName + "+", out KeyCode positive) && held.Contains(positive)) value += 1;
			return value;
		}
	}

	public class Event
	{
		public static Event current = new Event();
		public KeyCode keyCode;
	}
}
