/*
 * Drives the running levels end to end through the Play and Level helpers. Each test starts the
 * game from a fresh prefs file and clicks menu buttons by their drawn labels. It then advances
 * frames with HostGame.Step, Wait or Hold and checks global game state. Level.Start returns once
 * the status is inGame, and the tests then move the runner straight to the scene's marked z
 * positions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void PlayLoadsTheNextLevelWithTheChosenHeroAndTeamCoins()
	{
		Play.Start();
		// Each label must be a drawn button at the moment it is clicked, or Click fails and lists
		// everything shown.
		Play.Click("PLAY NOW", "GIRL", "Red Rockets", "PLAY");
		Assert.Contains(Play.Shown(), s => s.StartsWith("hint: "));
		Assert.Equal("Level_1", Engine.LoadedLevelName);
		HostGame.Step(1);
		// Exactly one object is tagged Player, and its name matches the GIRL pick.
		Assert.Equal(new[] { "Girl" }, GameObject.FindGameObjectsWithTag("Player").Select(p => p.name));
		Collectible[] coins = (Collectible[])Object.FindObjectsOfType(typeof(Collectible));
		Assert.NotEmpty(coins);
		// Every coin must carry a texture named after the chosen team.
		Assert.All(coins, c => Assert.Equal("Red Rockets coin", c.renderer.material.mainTexture.name));
	}

	[Fact]
	public void PlayAfterTheFifthLevelWrapsToTheFirst()
	{
		Play.Start();
		// Setting levelToLoad to sceneCount and still expecting Level_1 checks that the index
		// wraps instead of running past the last scene; PLAY is clicked here without a team pick.
		Level.Find<GUIController>().levelToLoad = SceneNameMap.sceneCount;
		Play.Click("PLAY NOW", "BOY", "PLAY");
		Assert.Equal("Level_1", Engine.LoadedLevelName);
	}

	[Fact]
	public void IntroRunsFromRobotToReadyGoThenHandsControlToThePlayer()
	{
		Play.Start();
		Play.Click("PLAY NOW", "BOY", "Blue Comets", "PLAY");
		// Clearing the log leaves only the intro's sounds to check.
		AudioSource.Played.Clear();
		Transform camera = Camera.mainCamera.transform;
		// The camera starts ahead of the runner in z; at READY it must be behind it.
		Assert.True(camera.position.z > Level.Runner.transform.position.z);
		HostGame.Wait(2.5f);
		Assert.True(Play.Shows("init_robot_special_texture"));
		Assert.Contains(AudioSource.Played, s => s.StartsWith("INIT_ROBOT_"));
		Assert.False(Level.Controller.moveSpeed > 0);
		Assert.True(Level.WaitUntil(() => Play.Shows("READY"), 8));
		Assert.True(Level.Controller.moveSpeed > 0);
		// At READY the runner already moves, but control has not yet passed to the player.
		Assert.NotEqual(GameState.inGame, MasterController.GameStatus);
		Assert.True(camera.position.z < Level.Runner.transform.position.z);
		Assert.True(Level.WaitUntil(() => MasterController.GameStatus == GameState.inGame, 5));
		HostGame.Step(2);
		// Each element is asserted on its own, with its name as the message, so a failure names
		// the missing one.
		foreach (string hud in new[] { "inGameLabelScore", "1/4", "skill bar 1", "inGameLabelCoins", "inGameLabelHealth", "3", "inGameIconBall", "inGameIconGoal" })
			Assert.True(Play.Shows(hud), hud);
		GrabHoopSystem hoop = Level.Find<GrabHoopSystem>();
		Assert.True(hoop.robot.transform.position.z > 30);
	}

	[Fact]
	public void HoopRobotHurriesAsTheRunnerClosesInAndDropsTheHoopAtItsEnd()
	{
		Level.Start();
		GrabHoopSystem hoop = Level.Find<GrabHoopSystem>();
		float before = hoop.robot.transform.position.z;
		HostGame.Wait(1);
		float far = hoop.robot.transform.position.z - before;
		// Puts the runner 5 units behind and 3 below the robot, so the robot's next second can be
		// compared with the far baseline.
		Level.Runner.transform.position = hoop.robot.transform.position - new Vector3(0, 3, 5);
		before = hoop.robot.transform.position.z;
		HostGame.Wait(1);
		Assert.True(hoop.robot.transform.position.z - before > far + 5);
		// Half a unit short of the end; after half a second the robot must sit exactly on the end
		// point rather than overshoot it.
		hoop.robot.transform.position = hoop.endPoint.position - new Vector3(0, 0, 0.5f);
		HostGame.Wait(0.5f);
		Assert.Equal(hoop.endPoint.position, hoop.robot.transform.position);
		Assert.True(Level.WaitUntil(() => !hoop.robotRenderer.enabled, 2));
	}

	/// <summary>
	/// Steps frame by frame, counting elapsed time in FrameTime increments, and returns the highest
	/// y seen; it starts from 0, so a runner that never rises returns 0.
	/// </summary>
	static float Peak(Transform runner, float seconds)
	{
		float peak = 0;
		for (float t = 0; t < seconds; t += HostGame.FrameTime)
		{
			HostGame.Step(1);
			peak = Mathf.Max(peak, runner.position.y);
		}
		return peak;
	}

	static void PlaceRunnerBefore(Vector3 target)
	{
		// Sets the runner at ground height, 1.5 units short of the target in z, so running forward
		// reaches it: a target z of 100 places the runner at 98.5.
		Level.Runner.transform.position = new Vector3(target.x, 0, target.z - 1.5f);
	}

	[Fact]
	public void RunnerSteersJumpsSuperJumpsSlidesAndSpeedsUp()
	{
		Level.Start();
		RunnerController runner = Level.Controller;
		Transform body = Level.Runner.transform;
		float speed = runner.runSpeed;
		HostGame.Wait(1);
		Assert.True(runner.runSpeed > speed);
		float x = body.position.x;
		HostGame.Hold(KeyCode.RightArrow, 0.5f);
		Assert.True(body.position.x > x + 0.5f);
		x = body.position.x;
		HostGame.Hold(KeyCode.LeftArrow, 0.5f);
		Assert.True(body.position.x < x - 0.5f);

		// No super jumps have been picked up yet, so UpArrow must give no lift (peak under 0.05).
		Input.Press(KeyCode.UpArrow);
		float noSuperJump = Peak(body, 0.3f);
		Input.Release(KeyCode.UpArrow);
		Assert.True(noSuperJump < 0.05f);
		Input.Press(KeyCode.Space);
		float jump = Peak(body, 1.2f);
		Input.Release(KeyCode.Space);
		Assert.InRange(jump, 1f, 1.5f);

		// Running through JumpZ fills the super jumps, shown as jump bar 3; one super jump then
		// drops it to 2.
		PlaceRunnerBefore(new Vector3(0, 0, LevelScene.JumpZ));
		HostGame.Wait(0.5f);
		Assert.True(runner.hasFullSuperJumps());
		Assert.True(Play.Shows("jump bar 3"));
		Input.Press(KeyCode.UpArrow);
		float superJump = Peak(body, 1.5f);
		Input.Release(KeyCode.UpArrow);
		Assert.InRange(superJump, 2f, 2.7f);
		Assert.True(Play.Shows("jump bar 2"));

		AudioSource.Played.Clear();
		HostGame.Key(KeyCode.DownArrow);
		Assert.Contains(AudioLabels.SLIDE, AudioSource.Played);
		Assert.True(runner._animation.IsPlaying(runner.slideAnimation.name));
	}

	[Fact]
	public void CollectiblesSpinAndAddCoinsLivesAndSuperJumps()
	{
		Level.Start();
		Collectible coin = Level.Find<Collectible>();
		float angle = coin.transform.localEulerAngles.y;
		HostGame.Step(1);
		Assert.NotEqual(angle, coin.transform.localEulerAngles.y);
		PlaceRunnerBefore(coin.transform.position);
		// A destroyed Unity object compares equal to null, so this waits for the pickup to remove
		// the coin.
		Assert.True(Level.WaitUntil(() => coin == null, 1));
		HostGame.Step(1);
		Assert.True(Play.Shows("1"));
		Assert.True(Play.Shows("coin icon flash"));

		PlaceRunnerBefore(new Vector3(0, 0, LevelScene.LifeZ));
		// The life pickup must raise Lives to 4, and the HUD flashes the lives icon.
		Assert.True(Level.WaitUntil(() => MasterController.Lives == 4, 1));
		HostGame.Step(1);
		Assert.True(Play.Shows("lives icon flash"));
		Assert.True(Play.Shows("4"));
	}
}
