// Stand-in for the Unity engine: renderers, materials, particles, halo, camera, application,
// screen, quality settings and player prefs. They keep state; nothing is drawn or emitted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		/// <summary>How many particles Emit was asked for in all.</summary>
		public int emitted;

		/// <summary>
		/// Only adds to the count, so no particles appear, unlike Unity, where Emit spawns them.
		/// </summary>
		public void Emit(int count) { emitted += count; }
	}

	public class Halo : Behaviour { }

	public class Camera : Behaviour
	{
		public static Camera mainCamera
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.camera;
			}
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5, WindowsEditor = 7, LinuxPlayer = 13
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;

		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(int index) { LoadLevel(Engine.Scenes[index]); }

		public static void LoadLevel(string name) { Engine.pendingLoad = name; }

		/// <summary>Calls a function of the page that holds the web player; the host plays the page.</summary>
		public static void ExternalCall(string functionName, params object[] args)
		{
			Engine.ExternalCallHandler?.Invoke(functionName, args);
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen;
		static int refresh;
		/// <summary>The modes the display offers; the host may set them.</summary>
		public static Resolution[] resolutions;

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height, refreshRate = refresh }; }
		}

		public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, refresh); }

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			refresh = preferredRefreshRate;
		}

		internal static void Reset()
		{
			// The screen starts fixed at 960 by 600, windowed at 60 Hz, whatever the display,
			// where Unity reports the real window.
			SetResolution(960, 600, false, 60);
			resolutions = new[]
			{
				new Resolution { width = 1024, height = 768, refreshRate = 60 },
				new Resolution { width = 1280, height = 800, refreshRate = 60 },
				new Resolution { width = 1440, height = 900, refreshRate = 60 },
				new Resolution { width = 1920, height = 1080, refreshRate = 60 }
			};
		}

		static Screen() { Reset(); }
	}

	public static class QualitySettings
	{
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Math.Max(0, Math.Min(names.Length - 1, index)); }
		public static void DecreaseLevel() { SetQualityLevel(level - 1); }
		internal static void Reset() { level = 3; }
	}

	/// <summary>Kept in a JSON file the host names (FilePath); none means memory only.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string path;

		public static string FilePath
		{
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = path != null && File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
						: new Dictionary<string, string>();
				return values;
			}
		}

		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		/// <summary>
		/// The value reaches the file only through Save, unlike Unity, which also writes
		/// PlayerPrefs when the application quits.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(Values));
		}
	}
}
