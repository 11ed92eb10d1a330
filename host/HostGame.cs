// The host's part of the Unity player: builds the scenes, runs frames of 1/30 s, presses keys,
// clicks, plays the web page around the web player, and prints the screen.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using UnityEngine;

public static class HostGame
{
	public const float FrameTime = 1f / 30f;
	static readonly string codeServerURL = GlobalsController.abServerURL;

	/// <summary>What the page answers to awardPoints.</summary>
	public static string PageStatus = "savedpoints";
	/// <summary>The page's calls, as "name(args)".</summary>
	public static readonly List<string> PageCalls = new List<string>();

	/// <summary>Starts the game afresh: web is the asset bundle address (the web player), prefs the PlayerPrefs file.</summary>
	public static void Start(string web, string prefs, int seed)
	{
		Engine.Reset();
		MasterController.GameStatus = GameState.intro;
		MasterController.selectedCharacterType = CharacterType.boy;
		MasterController.Difficulty = 4;
		MasterController.Lives = 3;
		MasterController.levelCount = 0;
		IPausable.Pause = false;
		IMute.Mute = false;
		GlobalsController.loadMethodLocal = true;
		GlobalsController.abServerURL = web == null ? codeServerURL : (web.EndsWith("/") ? web : web + "/");
		Application.platform = web == null ? RuntimePlatform.WindowsPlayer : RuntimePlatform.WindowsWebPlayer;
		UnityEngine.Random.seed = seed;
		PlayerPrefs.FilePath = prefs;
		PageStatus = "savedpoints";
		PageCalls.Clear();

		Input.Buttons.Clear();
		Input.Buttons["NormalJump"] = KeyCode.Space;
		Input.Buttons["Jump"] = KeyCode.UpArrow;
		Input.Buttons["Slide"] = KeyCode.DownArrow;
		Input.Buttons["Horizontal-"] = KeyCode.LeftArrow;
		Input.Buttons["Horizontal+"] = KeyCode.RightArrow;

		Engine.Scenes = new SceneNameMap().map;
		Engine.SceneBuilder = BuildScene;
		Engine.ExternalCallHandler = Page;
		Engine.LoadScene("Main");
		Step(2);
	}

	static void BuildScene(string name)
	{
		if (name == "Main") MainScene.Build();
		else LevelScene.Build(name);
	}

	/// <summary>The page around the web player: awardPoints answers through the receiver and callback it names.</summary>
	static void Page(string function, object[] args)
	{
		PageCalls.Add(function + "(" + string.Join(", ", args) + ")");
		if (function != "awardPoints") return;
		Dictionary<string, string> call = JsonSerializer.Deserialize<Dictionary<string, string>>((string)args[1]);
		GameObject receiver = GameObject.Find(call["receiver"]);
		if (receiver != null) receiver.SendMessage(call["callback"], "{\"status\":\"" + PageStatus + "\"}");
	}

	public static void Step(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Step(FrameTime);
	}

	public static void Wait(float seconds) { Step(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001))); }

	/// <summary>Clicks the button or list entry drawn last frame whose text or style name is given.</summary>
	public static bool Click(string text)
	{
		if (!GUI.ClickOn(text)) return false;
		Step(2);
		return true;
	}

	/// <summary>Presses a key, releases it a frame later.</summary>
	public static void Key(KeyCode key)
	{
		Input.Press(key);
		Step(1);
		Input.Release(key);
		Step(1);
	}

	public static void Hold(KeyCode key, float seconds)
	{
		Input.Press(key);
		Wait(seconds);
		Input.Release(key);
		Step(1);
	}

	/// <summary>What the GUI drew last frame, one line each, then the sounds started since the last call.</summary>
	public static string Screen()
	{
		StringBuilder text = new StringBuilder();
		text.AppendLine("screen " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + (UnityEngine.Screen.fullScreen ? " full screen" : "") + ", scene " + Engine.LoadedLevelName + ":");
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null) text.AppendLine("  player " + player.name + " at " + player.transform.position);
		foreach (GUIEntry e in GUI.Drawn) text.AppendLine("  " + e);
		text.AppendLine("sounds: " + string.Join(", ", AudioSource.Played));
		AudioSource.Played.Clear();
		return text.ToString();
	}

	/// <summary>Carries out one typed command; false for quit.</summary>
	public static bool Command(string line, Action<string> print)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0])
		{
			case "quit":
				return false;
			case "screen":
				print(Screen());
				break;
			case "click":
				if (!Click(rest)) print("nothing to click: " + rest);
				break;
			case "wait":
				Wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "key":
			case "hold":
				string[] parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 0 || !Enum.TryParse(parts[0], true, out KeyCode key)) { print("unknown key: " + rest); break; }
				if (words[0] == "key") Key(key);
				else Hold(key, parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
				break;
			default:
				print("commands: click TEXT, key KEY, hold KEY SECONDS, wait SECONDS, screen, quit");
				break;
		}
		return true;
	}
}
