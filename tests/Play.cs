using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does and reads what the GUI drew.</summary>
static class Play
{
	/// <summary>Starts with a fresh prefs file holding the given best-score cookie (none when null).</summary>
	public static string Start(string cookie = null, string web = null)
	{
		string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N") + ".prefs");
		if (cookie != null) File.WriteAllText(prefs, "{\"" + CookieManager.infocookiename + "\":\"" + System.Uri.EscapeDataString(cookie) + "\"}");
		HostGame.Start(web, prefs, 7);
		return prefs;
	}

	public static IEnumerable<string> Shown()
	{
		return GUI.Drawn.Select(e => e.texture ?? e.text);
	}

	public static bool Shows(string textOrTexture) { return Shown().Contains(textOrTexture); }

	public static void Click(params string[] texts)
	{
		foreach (string text in texts) Assert.True(HostGame.Click(text), "no button " + text + " in: " + string.Join(" | ", Shown()));
	}
}

static class Level
{
	/// <summary>From the start through hero and team to a level in play (control passed to the player).</summary>
	public static void Start(string hero = "BOY", string team = "Blue Comets")
	{
		Play.Start();
		Play.Click("PLAY NOW", hero, team, "PLAY");
		Assert.True(WaitUntil(() => MasterController.GameStatus == GameState.inGame, 20));
		HostGame.Step(1);
	}

	public static bool WaitUntil(System.Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds; t += HostGame.FrameTime)
		{
			if (done()) return true;
			HostGame.Step(1);
		}
		return done();
	}

	public static GameObject Runner { get { return GameObject.FindGameObjectWithTag("Player"); } }

	public static RunnerController Controller { get { return (RunnerController)Runner.GetComponent(typeof(RunnerController)); } }

	public static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }

	/// <summary>Throws a block of the level's own kind at the runner from a little way ahead.</summary>
	public static GameObject ThrowBlockAtRunner(float height = 1.6f)
	{
		ThrowSystemController thrower = Find<ThrowSystemController>();
		GameObject prefab = ((GroundThrowController)thrower.robot_prefab_ground.GetComponent(typeof(GroundThrowController))).block_prefab;
		Vector3 at = Runner.transform.position + new Vector3(0, height, 2.5f);
		GameObject block = (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
		block.rigidbody.useGravity = false;
		block.rigidbody.velocity = new Vector3(0, 0, -30);
		return block;
	}
}

static class Dunk
{
	static readonly string[] arrows = { "UP", "DOWN", "LEFT", "RIGHT" };

	/// <summary>The challenge arrows shown and not yet captured, left to right.</summary>
	public static KeyCode[] Shown()
	{
		return GUI.Drawn.Where(e => arrows.Contains(e.texture)).OrderBy(e => e.rect.x)
			.Select(e => (KeyCode)System.Enum.Parse(typeof(KeyCode), e.texture.Substring(0, 1) + e.texture.Substring(1).ToLower() + "Arrow")).ToArray();
	}

	/// <summary>Runs into the pre-key trigger and plays the four steps: the first `right` right, the next `wrong` with a wrong key, the rest left to time out; `between` is pressed after the first step.</summary>
	public static void Play(int right, int wrong = 0, KeyCode between = KeyCode.None)
	{
		Level.Runner.transform.position = new Vector3(0, 0, LevelScene.PreKeyZ - 0.3f);
		int keys = System.Math.Min(MasterController.Difficulty, 4);
		for (int step = 0; step < 4; step++)
		{
			Assert.True(Level.WaitUntil(() => Shown().Length == keys, 5), "step " + step);
			KeyCode[] combo = Shown();
			if (step < right) foreach (KeyCode key in combo) HostGame.Key(key);
			else if (step < right + wrong) HostGame.Key(combo[0] == KeyCode.UpArrow ? KeyCode.DownArrow : KeyCode.UpArrow);
			Assert.True(Level.WaitUntil(() => Shown().Length == 0, 5));
			if (step == 0 && between != KeyCode.None) HostGame.Key(between);
		}
	}

	/// <summary>From the start to the end-level screen with all its buttons.</summary>
	public static void WinLevel(int right = 4)
	{
		Play(right);
		Assert.True(Level.WaitUntil(() => global::Play.Shows("NEXT LEVEL"), 60));
	}
}
