/*
 * Places the runner at trigger points from LevelScene and checks the hazards that follow. These
 * are thrower robots spawned per difficulty with radar arrows tracking them, and sensor-built
 * block walls with granted life pickups, push-back and see-through blocks near the runner. They
 * also include hits that cost lives, with a grace spell between them, until the level is lost, and
 * a pause menu that freezes play. Timing rests on HostGame.Wait and HostGame.Step advancing the
 * game, and state is read back through FindObjectsOfType and the helpers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests
{
	/// <summary>
	/// The direct cast works only if FindObjectsOfType returns an array created as T[], not as
	/// Object[].
	/// </summary>
	static T[] All<T>() where T : Object { return (T[])Object.FindObjectsOfType(typeof(T)); }

	[Fact]
	public void ZoneDeploysDifficultyRobotsThatThrowAndTheRadarFollowsThem()
	{
		Level.Start();
		MasterController.Difficulty = 3;
		Radar radar = Level.Find<Radar>();
		// Tries each zone point in turn, 0.2 seconds apart, and stops at the first that leaves any
		// thrower robot in the scene.
		foreach (float z in LevelScene.ZoneZ)
		{
			Level.Runner.transform.position = new Vector3(0, 0, z);
			HostGame.Wait(0.2f);
			if (All<GroundThrowController>().Length + All<AirThrowController>().Length > 0) break;
		}
		// The extra 0.8 seconds lets the rest of the zone's robots appear before counting, and
		// difficulty 3 must give exactly three.
		HostGame.Wait(0.8f);
		MonoBehaviour[] robots = All<GroundThrowController>().Cast<MonoBehaviour>().Concat(All<AirThrowController>()).ToArray();
		Assert.Equal(3, robots.Length);
		EnemyArrowRadar[] arrows = All<EnemyArrowRadar>();
		Assert.Equal(3, arrows.Length);
		// Each robot must have an arrow at its exact x and z; y is not compared.
		foreach (MonoBehaviour robot in robots)
			Assert.Contains(arrows, a => a.transform.position.x == robot.transform.position.x && a.transform.position.z == robot.transform.position.z);
		Assert.Null(GameObject.Find("RadarPreEnemyArrow(Clone)"));
		// The main arrow must sit at most 0.5 behind the runner in z.
		Assert.InRange(radar.mainArrow.transform.position.z, Level.Runner.transform.position.z - 0.5f, Level.Runner.transform.position.z);
		HostGame.Wait(0.5f);
		// Half a second later there must be three thrown blocks, told apart from wall blocks by
		// autoRemove.
		BlockLife[] thrown = All<BlockLife>().Where(b => b.autoRemove).ToArray();
		Assert.Equal(3, thrown.Length);
		// This pairs the first entries of the two arrays: that block must ignore collisions with
		// that robot.
		Assert.True(Physics.GetIgnoreCollision(thrown[0].collider, robots[0].collider));
		HostGame.Wait(1.5f);
		// After 1.5 more seconds every radar arrow must be gone.
		Assert.Empty(All<EnemyArrowRadar>());

		MasterController.Difficulty = 1;
		ThrowSystemController thrower = Level.Find<ThrowSystemController>();
		// One hundred activations at difficulty 1 give the spawns many chances to use the last
		// child of each anchor. The asserts need a ground robot and an air robot standing exactly
		// on those children.
		for (int n = 0; n < 100; n++) thrower.ActivateZone(ZoneNumber.zone1);
		Assert.Contains(All<GroundThrowController>(), r => r.transform.position == thrower.zones[0].groundAnchor.Cast<Transform>().Last().position);
		Assert.Contains(All<AirThrowController>(), r => r.transform.position == thrower.zones[0].airAnchor.Cast<Transform>().Last().position);
	}

	[Fact]
	public void SensorsBuildAndPushTheWallsWithGrantedPowerUpsAndBlocksTurnTransparent()
	{
		Level.Start();
		LevelController level = Level.Find<LevelController>();
		// Set before the sensor so the granted-life path runs; it must read false afterwards, with
		// two life pickups present.
		level.openGrantLife = true;
		AudioSource.Played.Clear();
		Level.Runner.transform.position = new Vector3(0, 0, LevelScene.SensorZ[0]);
		// Two frames at the first sensor build the walls. Every block starts with its collider
		// off, and at least one robot renderer is on.
		HostGame.Step(2);
		BlockProcessor walls = Level.Find<BlockProcessor>();
		Assert.NotNull(walls);
		Assert.False(level.openGrantLife);
		Assert.Contains(AudioLabels.ENEMY_PUSH, AudioSource.Played);
		Assert.Equal(2, All<CollectibleLife>().Length);
		BlockLife[] blocks = All<BlockLife>();
		Assert.NotEmpty(blocks);
		Assert.True(walls.robot_01_left_rend.enabled || walls.robot_01_right_rend.enabled);
		Assert.All(blocks, b => Assert.False(b.collider.enabled));
		// After 1.5 seconds a hole renderer shows and the first remaining block has been pushed,
		// with collider and gravity on. Blocks destroyed in the meantime compare equal to null and
		// are skipped.
		HostGame.Wait(1.5f);
		Assert.Contains(walls.robotHole.holeMeshRenderer, r => r.enabled);
		BlockLife pushed = blocks.First(b => b != null);
		Assert.True(pushed.collider.enabled);
		Assert.True(pushed.rigidbody.useGravity);
		GameObject robot = GameObject.FindGameObjectsWithTag("Enemy").First();
		Assert.True(Physics.GetIgnoreCollision(pushed.collider, robot.collider));

		// Records the z of the parent of robot_02_left, then moves the runner 27 past the sensor
		// and 5 to the side. Half a second later, the parent of either half must be at a smaller
		// z.
		Transform wallTwo = walls.robot_02_left.transform.parent;
		float z = wallTwo.position.z;
		Level.Runner.transform.position = new Vector3(5, 0, LevelScene.SensorZ[0] + 27);
		HostGame.Wait(0.5f);
		Assert.True(walls.robot_02_left.transform.parent.position.z < z || walls.robot_02_right.transform.parent.position.z < z);
		// The first see-through block less than 1.5 ahead of the runner's z must use a material
		// whose name ends in transparent.
		BlockTransparent near = All<BlockTransparent>().First(b => b.transform.position.z < Level.Runner.transform.position.z + 1.5f);
		Assert.EndsWith("transparent", near.blockRenderer.material.name);
	}

	[Fact]
	public void HitsCostLivesUntilTheLevelIsLostAndTheGameEnds()
	{
		Level.Start();
		// The runner's head collider must already ignore the runner's body collider.
		Collider head = Level.Controller.head.collider;
		Assert.True(Physics.GetIgnoreCollision(head, Level.Runner.collider));
		AudioSource.Played.Clear();
		GameObject block = Level.ThrowBlockAtRunner();
		// Two frames after the throw, the hit must have cost one life, leaving 2, and played
		// CHAR_OUCH.
		HostGame.Step(2);
		Assert.Equal(2, MasterController.Lives);
		Assert.Contains(AudioLabels.CHAR_OUCH, AudioSource.Played);
		// An immediate second hit costs nothing and lives stay at 2. The first block must also be
		// removed within 3 seconds.
		Level.ThrowBlockAtRunner();
		HostGame.Step(2);
		Assert.Equal(2, MasterController.Lives);
		Assert.True(Level.WaitUntil(() => block == null, 3));

		// After 1.5 seconds the next hit, thrown with 0.4, costs a life again, and a warning text
		// must show within a second.
		HostGame.Wait(1.5f);
		Level.ThrowBlockAtRunner(0.4f);
		HostGame.Step(2);
		Assert.Equal(1, MasterController.Lives);
		Assert.True(Level.WaitUntil(() => Play.Shows("CAREFUL") || Play.Shows("WATCH OUT"), 1));

		// The hit that takes the last life hides the ball and leaves a LooseBall clone. It must
		// also play the hit-fall animation and lose the level within 3 seconds.
		HostGame.Wait(2.1f);
		GrabHoopSystem hoop = Level.Find<GrabHoopSystem>();
		Level.ThrowBlockAtRunner();
		HostGame.Step(2);
		Assert.Equal(0, MasterController.Lives);
		Assert.False(Level.Controller.basketSwitch.ballRenderer.enabled);
		Assert.NotNull(GameObject.Find("LooseBall(Clone)"));
		Assert.True(Level.Controller._animation.IsPlaying(Level.Controller.hitFallAnimation.name));
		Assert.True(Level.WaitUntil(() => MasterController.GameStatus == GameState.looseLevel, 3));
		// The hoop robot must rise over the next second, before GAME OVER shows with a score of 0.
		float y = hoop.robot.transform.position.y;
		HostGame.Wait(1);
		Assert.True(hoop.robot.transform.position.y > y);
		Assert.True(Level.WaitUntil(() => Play.Shows("GAME OVER boy"), 4.5f));
		Assert.True(Play.Shows("0"));
		Play.Click("MAIN MENU");
		Assert.True(Play.Shows("MAIN MENU"));
		Assert.Equal("Main", Engine.LoadedLevelName);
	}

	[Fact]
	public void PauseFreezesTheGameUntilContinueOrQuitsToTheMainMenu()
	{
		Level.Start();
		SoundController sound = Level.Find<SoundController>();
		// P opens the pause menu after two frames, which must set the time scale to 0, enable the
		// blur and stop the music.
		HostGame.Key(KeyCode.P);
		HostGame.Step(2);
		Assert.True(Play.Shows("PAUSED"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(((BlurEffect)Camera.mainCamera.GetComponent(typeof(BlurEffect))).enabled);
		Assert.False(sound.source_music.isPlaying);
		// With timeScale at 0, Time.Advance gives a deltaTime of 0, so waiting a second must leave
		// the runner's z unchanged.
		float z = Level.Runner.transform.position.z;
		HostGame.Wait(1);
		Assert.Equal(z, Level.Runner.transform.position.z);
		// Both options work from inside the pause menu: full screen turns on and the music is
		// muted.
		Play.Click("FULL SCREEN", "SOUNDS OFF");
		Assert.True(Screen.fullScreen);
		Assert.True(sound.source_music.mute);
		// QUIT GAME then BACK cancels the quit. CONTINUE must then restore time scale 1, remove
		// the blur and resume the music within one frame.
		Play.Click("QUIT GAME", "BACK", "CONTINUE");
		HostGame.Step(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(((BlurEffect)Camera.mainCamera.GetComponent(typeof(BlurEffect))).enabled);
		Assert.True(sound.source_music.isPlaying);
		Play.Click("PAUSE", "QUIT GAME");
		// Cleared just before the confirm, so the main-menu loop found below must come from this
		// quit.
		AudioSource.Played.Clear();
		Play.Click("YES, MAIN MENU");
		HostGame.Step(1);
		Assert.Equal("Main", Engine.LoadedLevelName);
		Assert.True(Play.Shows("MAIN MENU"));
		Assert.Contains(AudioLabels.MAINMENU + " (loop)", AudioSource.Played);
		// Leaving for the main menu from the pause menu must also restore normal time.
		Assert.Equal(1f, Time.timeScale);
	}
}
