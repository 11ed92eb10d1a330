/*
 * Checks the menu screens, settings and best-score cookie through the same Play helpers.
 * Play.Start writes the given cookie into a fresh prefs file, so each test controls the saved
 * score it starts from. Screens are recognized by their drawn labels, and settings by the Screen,
 * AudioSource and QualitySettings state they change.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsMainMenuWithMusicAndSavedBestScore()
	{
		// The cookie "x-12345" must appear as the best score 12,345, with digit grouping.
		Play.Start("x-12345");
		HostGame.Wait(0.5f);
		Assert.True(Play.Shows("MAIN MENU"));
		Assert.Contains("MAINMENU (loop)", AudioSource.Played);
		Assert.True(Play.Shows("HIGH SCORE:"));
		Assert.True(Play.Shows("12,345"));
	}

	[Theory]
	[InlineData("x-12-3", "Cookie Info Malformed")]
	[InlineData("x-lots", "Cookie Score Is Not Parseable")]
	public void MalformedCookieIsLoggedAndShowsNoScore(string cookie, string logged)
	{
		Play.Start(cookie);
		HostGame.Wait(0.5f);
		// Logged errors carry an "ERROR: " prefix.
		Assert.Contains(Engine.LogLines, l => l.StartsWith("ERROR: " + logged));
		Assert.False(Play.Shows("HIGH SCORE:"));
	}

	[Fact]
	public void HowToPlayShowsAndIsLeftByMainMenuOrPlayNow()
	{
		Play.Start();
		Play.Click("HOW TO PLAY");
		Assert.True(Play.Shows("HOW TO PLAY"));
		Play.Click("MAIN MENU");
		Assert.True(Play.Shows("MAIN MENU"));
		// Two clicks in a row show that PLAY NOW can be reached from the how-to-play screen.
		Play.Click("HOW TO PLAY", "PLAY NOW");
		Assert.True(Play.Shows("CHOOSE YOUR HERO"));
	}

	[Fact]
	public void SettingsSwitchFullScreenAndBack()
	{
		Play.Start();
		Play.Click("SETTINGS", "FULL SCREEN");
		Assert.True(Screen.fullScreen);
		// Full screen uses 1280 by 800 and window mode 960 by 600.
		Assert.Equal(1280, Screen.width);
		Assert.Equal(800, Screen.height);
		Assert.True(Play.Shows("WINDOW MODE"));
		Play.Click("WINDOW MODE");
		Assert.False(Screen.fullScreen);
		Assert.Equal(960, Screen.width);
		Assert.Equal(600, Screen.height);
		Assert.True(Play.Shows("FULL SCREEN"));
	}

	[Fact]
	public void SettingsSoundsOffMutesEverySourceAndOnUnmutes()
	{
		Play.Start();
		AudioSource[] sources = (AudioSource[])Object.FindObjectsOfType(typeof(AudioSource));
		// The volume is set before muting, so the check after unmuting shows it is kept rather
		// than reset.
		sources[0].volume = 0.5f;
		Play.Click("SETTINGS", "SOUNDS OFF");
		Assert.Equal(7, sources.Length);
		Assert.All(sources, s => Assert.True(s.mute));
		Assert.True(Play.Shows("SOUNDS ON"));
		Play.Click("SOUNDS ON");
		Assert.All(sources, s => Assert.False(s.mute));
		Assert.Equal(0.5f, sources[0].volume);
		Play.Click("BACK");
		Assert.True(Play.Shows("MAIN MENU"));
	}

	[Fact]
	public void ResetScoresAsksThenSavesZeroOrCancelKeepsTheScore()
	{
		// Start returns the prefs path, so the saved cookie can be read back at the end.
		string prefs = Play.Start("x-500");
		HostGame.Wait(0.5f);
		// The cancel path must keep the score, so HIGH SCORE is still shown.
		Play.Click("SETTINGS", "RESET SCORES", "CANCEL", "BACK");
		Assert.True(Play.Shows("HIGH SCORE:"));
		Play.Click("SETTINGS", "RESET SCORES");
		Assert.True(Play.Shows("YES, RESET SCORES"));
		Play.Click("YES, RESET SCORES", "BACK");
		Assert.False(Play.Shows("HIGH SCORE:"));
		// A reset saves a zero score under the same cookie format.
		Assert.Contains("x-0", File.ReadAllText(prefs));
	}

	[Fact]
	public void PlayNowPicksHeroThenTeamWithItsLogo()
	{
		Play.Start();
		Play.Click("PLAY NOW", "GIRL");
		Assert.Equal(CharacterType.girl, MasterController.selectedCharacterType);
		foreach (string team in MainScene.TeamNames) Assert.True(Play.Shows(team));
		Play.Click("Green Giants");
		Assert.True(Play.Shows("Green Giants logo"));
		// CHANGE HERO returns to the hero choice from the team screen.
		Play.Click("CHANGE HERO", "BOY");
		Assert.Equal(CharacterType.boy, MasterController.selectedCharacterType);
		Play.Click("CHANGE HERO", "MAIN MENU");
		Assert.True(Play.Shows("MAIN MENU"));
	}

	[Fact]
	public void LowFrameRateStepsQualityDownButNeverBelowZero()
	{
		Play.Start();
		// Ten frames of 0.1 s keep level 1, the eleventh drops it to 0, and forty more slow frames
		// leave it at 0.
		QualitySettings.SetQualityLevel(1);
		for (int i = 0; i < 10; i++) Engine.Step(0.1f);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Engine.Step(0.1f);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		for (int i = 0; i < 40; i++) Engine.Step(0.1f);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}
}
