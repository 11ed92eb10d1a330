/*
 * Serves level bundles from a temporary folder laid out like the bundle server and passes its file
 * URL to the game as the web address. The tests then check the download bar, the logged URL, the
 * load-error screen and the end-of-game page call. Server, Bundle and Url share one layout:
 * version 1.0, an assetbundle folder, and scene.unity3d files.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class WebTests
{
	/// <summary>A folder laid out as the asset bundle server: version/assetbundle/scene.unity3d.</summary>
	static string Server(params string[] scenes)
	{
		// A new GUID per call keeps each test's server folder separate.
		string root = Path.Combine(Path.GetTempPath(), "bundles-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(root, "1.0", "assetbundle"));
		foreach (string scene in scenes) File.WriteAllText(Bundle(root, scene), "bundle of " + scene);
		return root;
	}

	static string Bundle(string root, string scene) { return Path.Combine(root, "1.0", "assetbundle", scene + ".unity3d"); }

	/// <summary>
	/// The trailing slash lets relative paths such as 1.0/assetbundle/Level_1.unity3d be appended,
	/// as the logged URL check relies on.
	/// </summary>
	static string Url(string root) { return new System.Uri(root + "/").AbsoluteUri; }

	[Fact]
	public void LevelDownloadsWithTheBarRisingAndLoadsOnTheTimerAloneOnceDownloaded()
	{
		string root = Server("Level_1");
		Play.Start(null, Url(root));
		Play.Click("PLAY NOW", "BOY", "PLAY");
		List<string> bars = new List<string>();
		// Records each distinct bar label in the order it first appears, until Level_1 loads or 6
		// seconds pass.
		Assert.True(Level.WaitUntil(() =>
		{
			foreach (string shown in Play.Shown())
				if (shown.StartsWith("bar ") && !bars.Contains(shown)) bars.Add(shown);
			return Engine.LoadedLevelName == "Level_1";
		}, 6));
		Assert.Equal("bar 0%", bars[0]);
		Assert.Contains("bar 50%", bars);
		Assert.Equal("bar 100%", bars[bars.Count - 1]);
		Assert.Contains(Engine.LogLines, l => l == Url(root) + "1.0/assetbundle/Level_1.unity3d");

		// With the bundle deleted, replaying must still load Level_1, so a level already
		// downloaded is not fetched again.
		File.Delete(Bundle(root, "Level_1"));
		Assert.True(Level.WaitUntil(() => MasterController.GameStatus == GameState.inGame, 20));
		Play.Click("PAUSE", "QUIT GAME", "YES, MAIN MENU", "PLAY NOW", "BOY", "PLAY");
		Assert.True(Level.WaitUntil(() => Engine.LoadedLevelName == "Level_1", 6));
	}

	[Fact]
	public void UnreadableBundleShowsTheErrorScreenWithTryAgainAndMainMenu()
	{
		// An empty server has no bundle, so PLAY must lead to LOAD ERROR and a logged ERRORLOADING
		// line.
		string root = Server();
		Play.Start(null, Url(root));
		Play.Click("PLAY NOW", "BOY", "PLAY");
		Assert.True(Level.WaitUntil(() => Play.Shows("LOAD ERROR"), 2));
		Assert.Contains(Engine.LogLines, l => l.StartsWith("ERROR: ERRORLOADING: "));
		// Writing the bundle before TRY AGAIN lets the retry succeed, and the lives count stays at
		// 3.
		File.WriteAllText(Bundle(root, "Level_1"), "bundle");
		Play.Click("TRY AGAIN");
		Assert.True(Level.WaitUntil(() => Engine.LoadedLevelName == "Level_1", 6));
		Assert.Equal(3, MasterController.Lives);
		// A second empty server checks the other exit from the error screen, MAIN MENU.
		Play.Start(null, Url(Server()));
		Play.Click("PLAY NOW", "BOY", "PLAY");
		Assert.True(Level.WaitUntil(() => Play.Shows("LOAD ERROR"), 2));
		Play.Click("MAIN MENU");
		Assert.True(Play.Shows("MAIN MENU"));
	}

	[Theory]
	[InlineData("savedpoints", true)]
	[InlineData("notsaved", false)]
	public void EndOfGameSendsArenaPointsAndShowsThoseGranted(string status, bool granted)
	{
		Play.Start(null, Url(Server("Level_1")));
		// The page status is set before play; "savedpoints" stands for granted points and
		// "notsaved" for refused.
		HostGame.PageStatus = status;
		Play.Click("PLAY NOW", "BOY");
		// Top difficulty and a level count one below sceneCount let this single level end the
		// game.
		MasterController.Difficulty = MasterController.TopDifficultyLevel;
		MasterController.levelCount = SceneNameMap.sceneCount - 1;
		Play.Click("PLAY");
		Assert.True(Level.WaitUntil(() => MasterController.GameStatus == GameState.inGame, 25));
		HostGame.Step(1);
		// All four dunk steps are answered right.
		Dunk.Play(4);
		Assert.True(Level.WaitUntil(() => Play.Shows("GAME OVER boy") || Play.Shows("GAME OVER boy points"), 60));
		// Exactly one page call must be made, sending a score of 5 to ArenaAPI.
		string call = Assert.Single(HostGame.PageCalls);
		Assert.StartsWith("awardPoints(unity, {", call);
		Assert.Contains("\"score\":\"5\"", call);
		Assert.Contains("\"receiver\":\"ArenaAPI\"", call);
		Assert.Equal(granted, Play.Shows("GAME OVER boy points"));
		Assert.Equal(granted, Play.Shows("5"));
		// Only when points are refused is the "AA Points Not Sent" error logged.
		Assert.Equal(!granted, Engine.LogLines.Contains("ERROR: AA Points Not Sent"));
	}
}
