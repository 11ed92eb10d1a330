/*
 * Drives whole levels through the Level, Play, Dunk and HostGame helpers and checks the dunk end
 * to end. It covers the slowed pre-dunk with its four arrow steps graded by key, the result banner
 * and sounds, and the win screen's score arithmetic and saved best. It also covers the replay and
 * next-level flow, and the difficulty step when the level count wraps, ending in game over at the
 * top difficulty. Each test begins with Level.Start or Play.Start.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DunkTests
{
	[Fact]
	public void RightKeysInEveryStepGiveAWorldClassDunkAndWinTheLevel()
	{
		Level.Start();
		SmoothFollowCamera camera = Level.Find<SmoothFollowCamera>();
		GrabHoopSystem hoop = Level.Find<GrabHoopSystem>();
		AudioSource.Played.Clear();
		// Placing the runner 0.3 short of the pre-key point lets it reach that point by running.
		// The time scale falling below half within 2 seconds is taken as the sign that the
		// pre-dunk began.
		Level.Runner.transform.position = new Vector3(0, 0, LevelScene.PreKeyZ - 0.3f);
		Assert.True(Level.WaitUntil(() => Time.timeScale < 0.5f, 2));
		Assert.True(camera.IsPredunking);
		Assert.Contains(AudioLabels.PREDUNK, AudioSource.Played);
		// Four steps are answered right, with KeyCode.Space passed as between, and each must sound
		// exactly one ARROW_CORRECT.
		Dunk.Play(4, between: KeyCode.Space);
		Assert.Equal(4, AudioSource.Played.Count(s => s == AudioLabels.ARROW_CORRECT));
		Assert.True(Level.WaitUntil(() => Play.Shows("WORLD CLASS DUNK"), 40));
		Assert.Contains(AudioLabels.END_AWESOME, AudioSource.Played);
		Assert.Contains(AudioLabels.DUNK_CHEERS, AudioSource.Played);
		// The hoop's burst must report exactly 100 emitted particles for this dunk.
		Assert.Equal(100, hoop.boomParticles.emitted);
		Assert.True(Level.WaitUntil(() => MasterController.GameStatus == GameState.winlevel, 5));
		// Once the level is won, the camera must have settled within 0.5 units of the runner plus
		// its secondOffset.
		Assert.True((camera.transform.position - Level.Runner.transform.position - camera.secondOffset).magnitude < 0.5f);
	}

	[Fact]
	public void WrongKeysAndTimeOutsDropTheArrowsAndNoStepPassedIsAnAverageDunk()
	{
		Level.Start();
		AudioSource.Played.Clear();
		// With no step passed, all four arrows must sound wrong and none right before the AVERAGE
		// DUNK banner.
		Dunk.Play(0, 2);
		Assert.Equal(4, AudioSource.Played.Count(s => s == AudioLabels.ARROW_WRONG));
		Assert.DoesNotContain(AudioLabels.ARROW_CORRECT, AudioSource.Played);
		Assert.True(Level.WaitUntil(() => Play.Shows("AVERAGE DUNK"), 40));
		Assert.Contains(AudioLabels.END_PRACTICE, AudioSource.Played);
	}

	[Fact]
	public void WinCountsTheLevelScoreSavesTheBestAndOffersNextReplayAndExit()
	{
		// Play.Start returns a file path whose text is read back below to find the saved best
		// score.
		string prefs = Play.Start();
		Play.Click("PLAY NOW", "GIRL", "PLAY");
		Assert.True(Level.WaitUntil(() => MasterController.GameStatus == GameState.inGame, 20));
		HostGame.Step(1);
		// Puts the runner 1.5 units before the first coin's z, in line with a Collectible's x, so
		// running on must collect exactly one coin within 2 seconds.
		Level.Runner.transform.position = new Vector3(Level.Find<Collectible>().transform.position.x, 0, LevelScene.CoinZ[0] - 1.5f);
		Assert.True(Level.WaitUntil(() => Level.Find<ScoreController>().levelCoins == 1, 2));
		Dunk.WinLevel(3);
		// Great dunk: (3 + 1) x 1000, one coin x 10, no super jumps left
		foreach (string shown in new[] { "LEVEL COMPLETE", "1 x 10", "10", "0 x 50", "4 stars", "4,000", "4,010", "endLevelNewHighScoreLabel", "skill 1 badge", "girl badge" })
			Assert.True(Play.Shows(shown), shown);
		// The prefs file must hold the level total 4010 after an x- prefix.
		Assert.Contains("x-4010", File.ReadAllText(prefs));
		// Forcing lives to 1 before the replay shows that replay brings back the count held
		// before, not the current one, and resets the running score to 0.
		int lives = MasterController.Lives;
		MasterController.Lives = 1;
		Play.Click("REPLAY LEVEL");
		Assert.Equal(0, Level.Find<ScoreController>().currentTotalScore);
		Assert.Equal(lives, MasterController.Lives);
		Assert.True(Level.WaitUntil(() => Engine.LoadedLevelName == "Level_1" && MasterController.GameStatus == GameState.inGame, 20));
		HostGame.Step(1);
		// Replaying keeps the level counter at 1.
		Assert.Equal(1, MasterController.levelCount);
		Dunk.WinLevel(4);
		// EXIT GAME then BACK cancels the exit, after which NEXT LEVEL must load Level_2 within 2
		// seconds.
		Play.Click("EXIT GAME", "BACK", "NEXT LEVEL");
		Assert.True(Level.WaitUntil(() => Engine.LoadedLevelName == "Level_2", 2));
		Assert.True(Level.WaitUntil(() => MasterController.GameStatus == GameState.inGame, 20));
		HostGame.Step(1);
		Dunk.WinLevel(4);
		Play.Click("EXIT GAME", "YES, MAIN MENU");
		Assert.True(Play.Shows("MAIN MENU"));
		Assert.True(Play.Shows("10,000"));
	}

	[Fact]
	public void EveryFifthLevelRaisesTheDifficultyAndTheFifthAtTheTopEndsTheGame()
	{
		Play.Start();
		Play.Click("PLAY NOW", "BOY");
		// Starting at the last scene index makes this win the one that wraps the count. The
		// asserts after NEXT LEVEL see that as difficulty 2 and level count 1.
		MasterController.levelCount = SceneNameMap.sceneCount - 1;
		Play.Click("PLAY");
		Assert.True(Level.WaitUntil(() => MasterController.GameStatus == GameState.inGame, 20));
		HostGame.Step(1);
		Dunk.WinLevel();
		Assert.True(Play.Shows("skill 2 badge"));
		Play.Click("NEXT LEVEL");
		Assert.True(Level.WaitUntil(() => MasterController.GameStatus == GameState.inGame, 20));
		HostGame.Step(1);
		Assert.Equal(2, MasterController.Difficulty);
		Assert.Equal(1, MasterController.levelCount);
		// Exactly one LockLoad may exist after the scene change.
		Assert.Single(GameObject.FindObjectsOfType(typeof(LockLoad)));
		// At difficulty 2 the first challenge step holds two keys, and across 20 difficulty-1
		// chains a LeftArrow must turn up somewhere.
		Assert.Equal(2, ChallengeDictionary.GetChain(MasterController.Difficulty)[0].Count);
		Assert.Contains(KeyCode.LeftArrow, Enumerable.Range(0, 20).SelectMany(n => ChallengeDictionary.GetChain(1)).SelectMany(step => step));
		Dunk.Play(4);

		// Setting top difficulty and a count equal to the scene count during this dunk makes its
		// end reach GAME OVER within 60 seconds.
		MasterController.Difficulty = MasterController.TopDifficultyLevel;
		MasterController.levelCount = SceneNameMap.sceneCount;
		Assert.True(Level.WaitUntil(() => Play.Shows("GAME OVER boy"), 60));
		Assert.True(Play.Shows("endGameLabelHighScore"));
		// Only one MasterController may survive the scene changes, and the host must have received
		// no page calls.
		Assert.Single(GameObject.FindObjectsOfType(typeof(MasterController)));
		Assert.Empty(HostGame.PageCalls);
	}
}
