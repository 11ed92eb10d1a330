// A level scene (Level_1..Level_5) as the Unity player would load it: one track along +z with the
// two runners, the camera, the intro and hoop robots, zones, sensors with their walls, coins and
// power-ups, the dunk triggers and the end point. Prefabs are built here and marked as assets.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build puts a whole level together on each load: it first creates the prefabs and marks them as
/// assets, then creates the scene objects along +z from 0 to TrackLength, hands each controller the
/// objects and prefabs it uses, and ends with the LevelController, which holds references to the
/// other systems.
/// </summary>
public static class LevelScene
{
	/// <summary>
	/// Thrown blocks and wall blocks are put on this layer. The runner's trip list, its push list
	/// and the head's push list are all built from 1 &lt;&lt; BlockLayer, which is 256 for layer 8,
	/// so both sides follow this one value.
	/// </summary>
	public const int BlockLayer = 8;
	/// <summary>Where the hoop is dropped and the track ends.</summary>
	public const float TrackLength = 180f;
	/// <summary>
	/// Both dunk trigger positions count back from the track end. With TrackLength 180 the pre-key
	/// trigger sits at z 145 and the key trigger at z 177, one unit before the DunkKey transform at
	/// 178.
	/// </summary>
	public const float PreKeyZ = TrackLength - 35f;
	public const float KeyZ = TrackLength - 3f;
	/// <summary>
	/// Each entry makes one zone: an activator at that z, and ground and air anchors 25 units
	/// further on. The first zone is entered at 30 and has its anchors at 55, and each entry's
	/// index becomes its ZoneNumber.
	/// </summary>
	public static readonly float[] ZoneZ = { 30f, 70f, 110f };
	/// <summary>
	/// For a sensor at z, the set-up trigger is at z, the continue trigger at z + 28, and the wall
	/// anchors at z + 25 and z + 45. For 40 that gives 40, 68, 65 and 85.
	/// </summary>
	public static readonly float[] SensorZ = { 40f, 85f };
	/// <summary>
	/// Ten coins, mostly in groups of three. A coin's index also picks its sideways lane, as traced
	/// in Build.
	/// </summary>
	public static readonly float[] CoinZ = { 12f, 16f, 20f, 60f, 64f, 68f, 96f, 100f, 104f, 140f };
	/// <summary>
	/// These are the two loose power-ups on the track; the walls carry their own jump and life
	/// copies.
	/// </summary>
	public const float LifeZ = 90f;
	public const float JumpZ = 55f;

	static AnimationClip Anim(string name, float length, WrapMode mode) { return Make.Anim(name, length, mode); }

	/// <summary>
	/// Gives the object a MeshRenderer whose material is named after the texture string and carries
	/// a 32 by 32 texture of that name. The renderer is returned so callers can store it in a
	/// script field.
	/// </summary>
	static MeshRenderer Mesh(GameObject go, string texture)
	{
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		r.material.name = texture;
		r.material.mainTexture = Make.Texture(texture, 32, 32);
		return r;
	}

	/// <summary>
	/// Emitters start with emit off, so the script that owns one has to switch it on. The halo flag
	/// adds a Halo on the same object.
	/// </summary>
	static ParticleEmitter Emitter(string name, Transform parent, Vector3 position, bool halo)
	{
		GameObject go = Make.Object(name, parent, position);
		if (halo) go.AddComponent<Halo>();
		ParticleEmitter emitter = go.AddComponent<ParticleEmitter>();
		emitter.emit = false;
		return emitter;
	}

	/// <summary>
	/// Builds a hole for EnemyHole: the ring renderer is added disabled and handed over as a
	/// one-element array, together with a dust emitter that also starts off. Ground robots and the
	/// wall prefab each get one.
	/// </summary>
	static EnemyHole Hole(Transform parent, Vector3 position)
	{
		GameObject go = Make.Object("Hole", parent, position);
		EnemyHole hole = go.AddComponent<EnemyHole>();
		go.AddComponent<AudioMessageReceiver>();
		MeshRenderer ring = Mesh(Make.Object("HoleRing", go.transform), "hole");
		ring.enabled = false;
		hole.holeMeshRenderer = new[] { ring };
		hole.holeParticle = Emitter("HoleDust", go.transform, position, false);
		return hole;
	}

	public static void Build(string sceneName)
	{
		// The level's index is its place in the scene name map, so the same map drives
		// LevelController.levelIndex and the coin mirroring below. A name missing from the map
		// gives -1.
		int levelIndex = System.Array.IndexOf(new SceneNameMap().map, sceneName);

		// Prefabs (assets)
		GameObject thrownBlock = ThrownBlock();
		// Both robot prefabs share the one thrown block prefab. The last argument chooses the
		// ground kind, which also gets a hole.
		GameObject groundRobot = ThrowerRobot("GroundRobot", thrownBlock, true);
		GameObject airRobot = ThrowerRobot("AirRobot", thrownBlock, false);
		GameObject walls = Walls();
		// A single loose ball prefab with a rigidbody and a solid box; both runners get it as
		// rbOffBasketball.
		GameObject looseBall = Make.Object("LooseBall", null);
		looseBall.AddComponent<Rigidbody>();
		Make.Box(looseBall, new Vector3(0.3f, 0.3f, 0.3f), false);
		Mesh(looseBall, "ball");
		// Radar blips: only the enemy arrow gets EnemyArrowRadar, while the pre-enemy arrow is
		// just a mesh.
		GameObject preBlip = Make.Object("RadarPreEnemyArrow", null);
		Mesh(preBlip, "radar pre-enemy arrow");
		GameObject enemyBlip = Make.Object("RadarEnemyArrow", null);
		enemyBlip.AddComponent<EnemyArrowRadar>();
		Mesh(enemyBlip, "radar enemy arrow");
		// Every prefab built above is marked here, and the wall pieces made inside Walls are
		// marked there, so a new prefab needs its own MarkAsset call.
		foreach (GameObject prefab in new[] { thrownBlock, groundRobot, airRobot, walls, looseBall, preBlip, enemyBlip }) Engine.MarkAsset(prefab);

		// Camera
		GameObject cameraObject = Make.Object("Main Camera", null, new Vector3(0, 4, -8));
		// The follow camera is the only object this method tags MainCamera.
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		// The blur effect is present but starts disabled.
		cameraObject.AddComponent<BlurEffect>().enabled = false;
		// Sets four fixed offsets for the follow camera; the level controller receives this
		// component as camera_controller.
		SmoothFollowCamera follow = cameraObject.AddComponent<SmoothFollowCamera>();
		follow.initOffset = new Vector3(0, 3, 10);
		follow.firstOffset = new Vector3(0, 3, -6);
		follow.secondOffset = new Vector3(4, 2, -3);
		follow.thirdOffset = new Vector3(0, 2, 5);

		// Radar
		GameObject radarObject = Make.Object("Radar", null, new Vector3(0, 50, 0));
		// The radar sits 50 units up, with its own camera as a child at y 60, created disabled. It
		// gets the two blip prefabs to spawn from, and the same radar is later shared with the
		// throw system and the level.
		Radar radar = radarObject.AddComponent<Radar>();
		radar.radarCamera = Make.Child<Camera>("RadarCamera", radarObject.transform, new Vector3(0, 60, 0));
		radar.radarCamera.enabled = false;
		radar.mainArrow = Make.Object("RadarMainArrow", radarObject.transform);
		radar.preEnemyArrowPrefab = preBlip;
		radar.enemyArrowPrefab = enemyBlip;

		// Runners: the boy at index 0, the girl at 1
		List<GameObject> runners = new List<GameObject> { Runner("Boy", looseBall), Runner("Girl", looseBall) };

		// Intro robot
		GameObject bossObject = Make.Object("MainRobot", null, new Vector3(0, 6, 25));
		// The intro robot hovers at (0, 6, 25), ahead of the runners' start at the origin.
		MainRobotInit boss = bossObject.AddComponent<MainRobotInit>();
		bossObject.AddComponent<AudioMessageReceiver>();
		boss.fly_In = Anim("robot fly in", 2f, WrapMode.Once);
		boss.idle = Anim("robot idle", 1f, WrapMode.Once);
		boss.fly_Out = Anim("robot fly out", 1.5f, WrapMode.Once);
		// The three taunt clips, in menace, confident, angry order. All six robot clips are
		// registered on one Animation in the next line.
		boss.cycle_animations = new[] { Anim("robot menace", 2f, WrapMode.Once), Anim("robot confident", 2f, WrapMode.Once), Anim("robot angry", 2f, WrapMode.Once) };
		Make.Animation(bossObject, boss.fly_In, boss.idle, boss.cycle_animations[0], boss.cycle_animations[1], boss.cycle_animations[2], boss.fly_Out);
		// The four jet emitters have no parent and start at the robot's position with halos. Their
		// anchors, by contrast, are children of the robot: the hands sit 1 to each side and 1 up,
		// the feet 0.5 to each side and 1 down.
		boss.jet_Hand_L = Emitter("JetHandL", null, bossObject.transform.position, true);
		boss.jet_Hand_R = Emitter("JetHandR", null, bossObject.transform.position, true);
		boss.jet_Foot_L = Emitter("JetFootL", null, bossObject.transform.position, true);
		boss.jet_Foot_R = Emitter("JetFootR", null, bossObject.transform.position, true);
		boss.jet_Anchor_Hand_L = Make.Object("HandL", bossObject.transform, bossObject.transform.position + new Vector3(-1, 1, 0)).transform;
		boss.jet_Anchor_Hand_R = Make.Object("HandR", bossObject.transform, bossObject.transform.position + new Vector3(1, 1, 0)).transform;
		boss.jet_Anchor_Foot_L = Make.Object("FootL", bossObject.transform, bossObject.transform.position + new Vector3(-0.5f, -1, 0)).transform;
		boss.jet_Anchor_Foot_R = Make.Object("FootR", bossObject.transform, bossObject.transform.position + new Vector3(0.5f, -1, 0)).transform;

		// Hoop robot
		GameObject grabObject = Make.Object("GrabHoopSystem", null);
		// The hoop robot starts at (0, 3, 30). Its drop clip clamps on the last frame, while the
		// fly clip loops.
		GrabHoopSystem grab = grabObject.AddComponent<GrabHoopSystem>();
		grab.robot = Make.Object("HoopRobot", null, new Vector3(0, 3, 30));
		grab.robotGrabHoopAnimation = Anim("hoop robot grab", 1f, WrapMode.Once);
		grab.robotFlyAnimation = Anim("hoop robot fly", 1f, WrapMode.Loop);
		grab.robotDropAnimation = Anim("hoop robot drop", 1f, WrapMode.ClampForever);
		Make.Animation(grab.robot, grab.robotGrabHoopAnimation, grab.robotFlyAnimation, grab.robotDropAnimation);
		// The hoop robot's renderer is a SkinnedMeshRenderer, and the jet pack is a separate mesh
		// child.
		grab.robotRenderer = grab.robot.AddComponent<SkinnedMeshRenderer>();
		grab.robotJetPackRenderer = Mesh(Make.Object("JetPack", grab.robot.transform), "jet pack");
		grab.minionEngine1 = Emitter("Engine1", grab.robot.transform, grab.robot.transform.position, false);
		grab.minionEngine2 = Emitter("Engine2", grab.robot.transform, grab.robot.transform.position, false);
		grab.sparks_1 = Emitter("Sparks1", grab.robot.transform, grab.robot.transform.position, false);
		grab.sparks_2 = Emitter("Sparks2", grab.robot.transform, grab.robot.transform.position, false);
		// The hoop's end point and its explosion emitter both sit at the track end, the same z as
		// LevelEndPoint.
		grab.endPoint = Make.Object("HoopEndPoint", null, new Vector3(0, 3, TrackLength)).transform;
		grab.boomParticles = Emitter("HoopBoom", null, new Vector3(0, 3, TrackLength), false);

		// Zones
		GameObject throwObject = Make.Object("ThrowSystem", null);
		// The throw system spawns from the two robot prefabs and reports to the same radar as the
		// level.
		ThrowSystemController thrower = throwObject.AddComponent<ThrowSystemController>();
		thrower.robot_prefab_ground = groundRobot;
		thrower.robot_prefab_air = airRobot;
		thrower.radar = radar;
		thrower.zones = new List<ZoneInfo>();
		for (int i = 0; i < ZoneZ.Length; i++)
		{
			ZoneInfo zone = new ZoneInfo { number = (ZoneNumber)i };
			// Anchors are 25 units past the activator, and the air anchor is also 6 units up.
			zone.groundAnchor = Make.Object("Zone" + (i + 1) + "Ground", null, new Vector3(0, 0, ZoneZ[i] + 25)).transform;
			zone.airAnchor = Make.Object("Zone" + (i + 1) + "Air", null, new Vector3(0, 6, ZoneZ[i] + 25)).transform;
			// Each anchor gets four children: ground ones at (x, 0, x) from it and air ones at
			// (x/2, 0, x). For zone 1 the ground children land at z 49, 61, 50 and 60, and the air
			// child for 6 lands at x 3.
			foreach (float x in new[] { -6f, 6f, -5f, 5f })
			{
				Make.Object("GroundAnchor", zone.groundAnchor, zone.groundAnchor.position + new Vector3(x, 0, x)); 
				Make.Object("AirAnchor", zone.airAnchor, zone.airAnchor.position + new Vector3(x * 0.5f, 0, x));
			}
			thrower.zones.Add(zone);
			// The activator is a 12 by 4 by 1 box across the track at the zone's z, and it tells
			// the throw system which zone was reached.
			GameObject activatorObject = Make.Object("Activator" + (i + 1), null, new Vector3(0, 1, ZoneZ[i]));
			Make.Box(activatorObject, new Vector3(12, 4, 1), true);
			Activator activator = activatorObject.AddComponent<Activator>();
			activator.system_controller = thrower;
			activator.zoneNumber = zone.number;
		}

		// Sensors and their walls
		foreach (float z in SensorZ)
		{
			// Each sensor uses the shared Walls prefab for its blocks and gets two anchors and two
			// triggers ahead of it, at the offsets given with SensorZ.
			GameObject sensorObject = Make.Object("Sensor", null, new Vector3(0, 0, z));
			SensorController sensor = sensorObject.AddComponent<SensorController>();
			sensor.blockPrefab = walls;
			sensor.anchorPlacement_A = Make.Object("AnchorA", sensorObject.transform, new Vector3(0, 0, z + 25)).transform;
			sensor.anchorPlacement_B = Make.Object("AnchorB", sensorObject.transform, new Vector3(0, 0, z + 45)).transform;
			SensorTrigger("SensorSetUpPosition", sensor, z);
			SensorTrigger("SensorContinuePosition", sensor, z + 28);
		}

		// Coins and power-ups
		GameObject coinsObject = Make.Object("CoinSystem", null);
		CoinSystemController coins = coinsObject.AddComponent<CoinSystemController>();
		for (int i = 0; i < CoinZ.Length; i++)
		{
			// The lane is (i % 3 - 1) * 2, which gives -2, 0 or 2 by index, flipped on even
			// levels. On level 0, coin 0 goes to x 2 and coin 2 to x -2; on level 1 it is the
			// other way round. Since -1 % 2 is -1 in C#, an unknown scene counts as odd.
			GameObject coin = Make.Object("Coin", coinsObject.transform, new Vector3((i % 3 - 1) * 2f * (levelIndex % 2 == 0 ? -1 : 1), 1, CoinZ[i]));
			coin.AddComponent<Collectible>();
			coin.AddComponent<SmoothDummyRotator>();
			// Coins pass true to Make.Box, as the activators, sensor triggers and dunk triggers
			// do. They also get a rotator and are children of the coin system.
			Make.Box(coin, new Vector3(0.8f, 0.8f, 0.3f), true);
			Mesh(coin, "coin");
		}
		// These are made with inWall false so their boxes stay enabled, then moved, because
		// PowerUp leaves placement to its caller.
		GameObject life = PowerUp("LifePowerUp", false, false);
		life.transform.position = new Vector3(0, 1, LifeZ);
		GameObject jump = PowerUp("JumpPowerUp", true, false);
		jump.transform.position = new Vector3(0, 1, JumpZ);

		// Dunk
		GameObject dunkObject = Make.Object("DunkSystem", null);
		DunkSystemController dunk = dunkObject.AddComponent<DunkSystemController>();
		// The dunk key is at z 178, between the key trigger at 177 and the track end at 180.
		dunk.keyTransform = Make.Object("DunkKey", null, new Vector3(0, 0, TrackLength - 2)).transform;
		dunk.grabHoop_controller = grab;
		// Two 20-wide triggers, wider than the 12-wide activators and sensor triggers. Both report
		// to the dunk controller, which also holds the hoop robot.
		foreach ((string name, float z) in new[] { ("DunkPreKeyPosition", PreKeyZ), ("DunkKeyPosition", KeyZ) })
		{
			GameObject trigger = Make.Object(name, null, new Vector3(0, 1, z));
			Make.Box(trigger, new Vector3(20, 4, 1), true);
			trigger.AddComponent<DunkSystemtrigger>().controller = dunk;
		}

		// The level
		GameObject levelObject = Make.Object("Level", null);
		levelObject.AddComponent<AudioMessageReceiver>();
		LevelController level = levelObject.AddComponent<LevelController>();
		// LevelController gets the index found above, both runners in boy-then-girl order, a 90 s
		// music clip named after the scene, and every system built above.
		level.levelIndex = levelIndex;
		level.characters = runners;
		level.musicClipInfo = new AudioClipInfo { label = "LEVEL_MUSIC", data = Make.Clip("LEVEL_MUSIC " + sceneName, 90f), source = AudioSourceType.MUSIC };
		level.camera_controller = follow;
		level.grabHoop_controller = grab;
		level.mainRobot_controller = boss;
		level.enemyThrow_controller = thrower;
		level.coinSystem_controller = coins;
		level.radar_controller = radar;
		// The level end point shares z 180 with the hoop's end point.
		level.levelEndPoint = Make.Object("LevelEndPoint", null, new Vector3(0, 0, TrackLength)).transform;
	}

	/// <summary>
	/// A sensor trigger is a 12 by 4 by 1 box placed 1 unit up as a child of the sensor, and it
	/// reports to that sensor.
	/// </summary>
	static void SensorTrigger(string name, SensorController sensor, float z)
	{
		GameObject trigger = Make.Object(name, sensor.transform, new Vector3(0, 1, z));
		Make.Box(trigger, new Vector3(12, 4, 1), true);
		trigger.AddComponent<SensorSystemtrigger>().controller = sensor;
	}

	static GameObject Runner(string name, GameObject looseBall)
	{
		// Runners start at the origin, tagged Player, which is the tag HostGame.Screen looks up to
		// print the player.
		GameObject go = Make.Object(name, null, Vector3.zero);
		go.tag = "Player";
		// The capsule is 1.8 tall and centred at 0.9, so it spans y 0 to 1.8 from the runner's
		// origin.
		CharacterController controller = go.AddComponent<CharacterController>();
		controller.radius = 0.4f;
		controller.height = 1.8f;
		controller.center = new Vector3(0, 0.9f, 0);
		go.AddComponent<AudioMessageReceiver>();
		RunnerController runner = go.AddComponent<RunnerController>();
		runner.idleAnimation = Anim(name + " idle", 1f, WrapMode.Loop);
		runner.runAnimation = Anim(name + " run", 0.8f, WrapMode.Loop);
		runner.sprintAnimation = Anim(name + " sprint", 0.6f, WrapMode.Loop);
		runner.jumpPoseAnimation = Anim(name + " jump", 0.6f, WrapMode.ClampForever);
		runner.superJumpPoseAnimation = Anim(name + " super jump", 0.9f, WrapMode.ClampForever);
		runner.tripAnimation = Anim(name + " trip", 1f, WrapMode.Once);
		runner.slideAnimation = Anim(name + " slide", 1.2f, WrapMode.ClampForever);
		runner.hitFallAnimation = Anim(name + " hit fall", 1.5f, WrapMode.ClampForever);
		runner.looseAnimation = Anim(name + " lose", 2f, WrapMode.Loop);
		List<AnimationClip> clips = new List<AnimationClip> { runner.idleAnimation, runner.runAnimation, runner.sprintAnimation, runner.jumpPoseAnimation,
			runner.superJumpPoseAnimation, runner.tripAnimation, runner.slideAnimation, runner.hitFallAnimation, runner.looseAnimation };
		// Five dunk types with two variants each give ten 5.5 s dunk clips that hold their last
		// frame and ten looping idle clips. These are added after the nine base clips, so the
		// runner's Animation gets 29 clips.
		runner.dunkAnimations = new DunkAnimationGroup[5];
		for (int t = 0; t < 5; t++)
		{
			DunkType type = (DunkType)t;
			runner.dunkAnimations[t] = new DunkAnimationGroup { type = type, animations = new DunkAnimation[2] };
			for (int k = 0; k < 2; k++)
			{
				DunkAnimation dunkAnimation = new DunkAnimation { dunk = Anim(name + " dunk " + type + " " + k, 5.5f, WrapMode.ClampForever), idleDunk = Anim(name + " dunk idle " + type + " " + k, 1f, WrapMode.Loop) };
				runner.dunkAnimations[t].animations[k] = dunkAnimation;
				clips.Add(dunkAnimation.dunk);
				clips.Add(dunkAnimation.idleDunk);
			}
		}
		// All the clips go on one Animation component, which the runner keeps as _animation.
		runner._animation = Make.Animation(go, clips.ToArray());
		runner.rbOffBasketball = looseBall;
		// Trip, body push and head push all use mask 256 from BlockLayer, the layer given to
		// thrown blocks and wall blocks.
		runner.tripObjLayer = new List<LayerMask> { 1 << BlockLayer };
		PushCharacterController push = go.AddComponent<PushCharacterController>();
		push.pushLayers = new List<LayerMask> { 1 << BlockLayer };

		// The carried ball is a child with a halo, and BasketballSwitch holds its renderer.
		GameObject ball = Make.Object(name + "Ball", go.transform, new Vector3(0.4f, 1.2f, 0.3f));
		ball.AddComponent<Halo>();
		BasketballSwitch basket = ball.AddComponent<BasketballSwitch>();
		basket.ballRenderer = Mesh(ball, "ball");
		runner.basketSwitch = basket;

		// The head is a kinematic child tagged PlayerHead with a solid box. PushHead gets the
		// body's controller and the runner, and IgnoreCollissions lists the runner's own object.
		GameObject head = Make.Object(name + "Head", go.transform, new Vector3(0, 1.6f, 0));
		head.tag = "PlayerHead";
		head.AddComponent<Rigidbody>().isKinematic = true;
		Make.Box(head, new Vector3(0.5f, 0.4f, 0.5f), false);
		PushHead pushHead = head.AddComponent<PushHead>();
		pushHead.pushLayers = new List<LayerMask> { 1 << BlockLayer };
		pushHead.mainCollider_controller = controller;
		pushHead.runner_controller = runner;
		head.AddComponent<IgnoreCollissions>().go_colliders = new[] { go };
		runner.head = head.transform;
		return go;
	}

	/// <summary>
	/// A thrown block sits on the block layer with a rigidbody and a solid box. Its BlockLife has
	/// autoRemove on, and objects tagged Enemy are listed for IgnoreCollissionsTag.
	/// </summary>
	static GameObject ThrownBlock()
	{
		GameObject block = Make.Object("ThrownBlock", null);
		block.layer = BlockLayer;
		block.AddComponent<Rigidbody>();
		Make.Box(block, new Vector3(0.8f, 0.8f, 0.8f), false);
		BlockLife life = block.AddComponent<BlockLife>();
		life.autoRemove = true;
		life.blockRnd = Mesh(block, "thrown block");
		block.AddComponent<IgnoreCollissionsTag>().tags = new[] { "Enemy" };
		return block;
	}

	/// <summary>
	/// Both kinds get the Enemy tag, a 1 by 2 by 1 box centred 1 up so it spans y 0 to 2, jump-in
	/// and jump-out clips, and a held block mesh in front. The ground and air controllers are
	/// separate types, so the shared fields are set in each branch.
	/// </summary>
	static GameObject ThrowerRobot(string name, GameObject thrownBlock, bool ground)
	{
		GameObject go = Make.Object(name, null);
		go.tag = "Enemy";
		Make.Box(go, new Vector3(1, 2, 1), false).center = new Vector3(0, 1, 0);
		AnimationClip jumpIn = Anim(name + " jump in", 1f, WrapMode.Once);
		AnimationClip jumpOut = Anim(name + " jump out", 1f, WrapMode.Once);
		Make.Animation(go, jumpIn, jumpOut);
		MeshRenderer dummy = Mesh(Make.Object("DummyBlock", go.transform, new Vector3(0, 1.5f, 0.8f)), "held block");
		if (ground)
		{
			GroundThrowController thrower = go.AddComponent<GroundThrowController>();
			thrower.block_prefab = thrownBlock;
			thrower.dummyBlock = dummy;
			thrower.jumpIn = jumpIn;
			thrower.jumpOut = jumpOut;
			// Only ground robots get a hole.
			thrower.hole_controller = Hole(go.transform, Vector3.zero);
		}
		else
		{
			AirThrowController thrower = go.AddComponent<AirThrowController>();
			thrower.block_prefab = thrownBlock;
			thrower.dummyBlock = dummy;
			thrower.jumpIn = jumpIn;
			thrower.jumpOut = jumpOut;
		}
		return go;
	}

	/// <summary>
	/// inWall only turns the box off. The jump kind gets CollectibleRun behind a
	/// CollectibleRunTrigger, and the life kind gets CollectibleLife behind a
	/// CollectibleLifeTrigger, all on one object.
	/// </summary>
	static GameObject PowerUp(string name, bool jump, bool inWall)
	{
		GameObject go = Make.Object(name, null);
		go.AddComponent<AudioMessageReceiver>();
		Make.Box(go, new Vector3(0.8f, 0.8f, 0.8f), true).enabled = !inWall;
		Mesh(go, jump ? "jump power-up" : "life power-up");
		if (jump) go.AddComponent<CollectibleRunTrigger>().colRun = go.AddComponent<CollectibleRun>();
		else go.AddComponent<CollectibleLifeTrigger>().colLife = go.AddComponent<CollectibleLife>();
		return go;
	}

	/// <summary>
	/// Wall blocks are on the block layer, with gravity off and their box disabled.
	/// BlockTransparent gets the renderer Mesh just added, read back through block.renderer, plus a
	/// separate transparent material.
	/// </summary>
	static GameObject WallBlock(string name, float width)
	{
		GameObject block = Make.Object(name, null);
		block.layer = BlockLayer;
		block.AddComponent<Rigidbody>().useGravity = false;
		Make.Box(block, new Vector3(width, 2, 1), false).enabled = false;
		block.AddComponent<BlockLife>().blockRnd = Mesh(block, name);
		BlockTransparent transparent = block.AddComponent<BlockTransparent>();
		transparent.blockRenderer = (MeshRenderer)block.renderer;
		transparent.blockTransparentMaterial = new Material { name = name + " transparent" };
		block.AddComponent<IgnoreCollissionsOnCommand>().tags = new[] { "Enemy" };
		return block;
	}

	/// <summary>The wall prefab: two walls, each with a left and a right layout of eight block anchors and a pushing robot.</summary>
	static GameObject Walls()
	{
		// The root carries BlockProcessor, which gets two block widths, the two in-wall power-ups,
		// the wall robot clips and one hole.
		GameObject root = Make.Object("Walls", null);
		root.AddComponent<AudioMessageReceiver>();
		BlockProcessor walls = root.AddComponent<BlockProcessor>();
		walls.block_1x = WallBlock("block 1x", 1);
		walls.block_3x = WallBlock("block 3x", 3);
		walls.powerUp_jump = PowerUp("WallJumpPowerUp", true, true);
		walls.powerUp_life = PowerUp("WallLifePowerUp", false, true);
		// These four are marked here because Build's list only holds the Walls root.
		foreach (GameObject prefab in new[] { walls.block_1x, walls.block_3x, walls.powerUp_jump, walls.powerUp_life }) Engine.MarkAsset(prefab);
		walls.robotPush = Anim("wall robot push", 1f, WrapMode.Loop);
		walls.robotHide = Anim("wall robot hide", 1f, WrapMode.ClampForever);
		walls.robotHole = Hole(root.transform, Vector3.zero);

		Transform wall1 = Make.Object("Wall1", root.transform).transform;
		Transform wall2 = Make.Object("Wall2", root.transform).transform;
		// Only the second wall is listed in blockWall2.
		walls.blockWall2 = new[] { wall2.gameObject };
		Transform init, end;
		GameObject robot;
		Transform[] blockAnchors, robotAnchors;

		// The four WallSide calls reuse the same out locals, so each result is stored before the
		// next call. Each robot's renderer is cast to SkinnedMeshRenderer, the renderer WallSide
		// adds to it.
		WallSide(wall1, -1, out init, out end, out blockAnchors, out robot, out robotAnchors, walls);
		walls.block_01_AnchorLeft = init; walls.block_01_EndAnchorLeft = end; walls.block_01_AnchorsLeft = blockAnchors;
		walls.robot_01_left = robot; walls.robot_01_left_rend = (SkinnedMeshRenderer)robot.renderer; walls.robot_01_left_anchors = robotAnchors;
		WallSide(wall1, 1, out init, out end, out blockAnchors, out robot, out robotAnchors, walls);
		walls.block_01_AnchorRight = init; walls.block_01_EndAnchorRight = end; walls.block_01_AnchorsRight = blockAnchors;
		walls.robot_01_right = robot; walls.robot_01_right_rend = (SkinnedMeshRenderer)robot.renderer; walls.robot_01_right_anchors = robotAnchors;
		WallSide(wall2, -1, out init, out end, out blockAnchors, out robot, out robotAnchors, walls);
		walls.block_02_AnchorLeft = init; walls.block_02_EndAnchorLeft = end; walls.block_02_AnchorsLeft = blockAnchors;
		walls.robot_02_left = robot; walls.robot_02_left_rend = (SkinnedMeshRenderer)robot.renderer; walls.robot_02_left_anchors = robotAnchors;
		WallSide(wall2, 1, out init, out end, out blockAnchors, out robot, out robotAnchors, walls);
		walls.block_02_AnchorRight = init; walls.block_02_EndAnchorRight = end; walls.block_02_AnchorsRight = blockAnchors;
		walls.robot_02_right = robot; walls.robot_02_right_rend = (SkinnedMeshRenderer)robot.renderer; walls.robot_02_right_anchors = robotAnchors;
		return root;
	}

	/// <summary>One layout: the start anchor 7 units up the track carries the block anchors (from the side's edge) and the robot behind them.</summary>
	static void WallSide(Transform wall, int side, out Transform init, out Transform end, out Transform[] blockAnchors, out GameObject robot, out Transform[] robotAnchors, BlockProcessor walls)
	{
		string sideName = side < 0 ? "Left" : "Right";
		// The start anchor is 7 units up the track from the wall, and the end anchor sits at the
		// wall itself.
		init = Make.Object("Anchor" + sideName, wall, wall.position + new Vector3(0, 0, 7)).transform;
		end = Make.Object("EndAnchor" + sideName, wall, wall.position).transform;
		blockAnchors = new Transform[8];
		// Block anchors are spaced 1 apart at x side * (3.5 - j), 1 unit up. On the left side, j 0
		// gives -3.5 and j 7 gives 3.5; on the right it is the reverse, so counting starts at the
		// side's edge.
		for (int j = 0; j < 8; j++)
			blockAnchors[j] = Make.Object("BlockAnchor" + j, init, init.position + new Vector3(side * (3.5f - j), 1, 0)).transform;
		robotAnchors = new Transform[4];
		// Four robot anchors at x side * (0.5 - k), 1.5 further up the track: 0.5, -0.5, -1.5 and
		// -2.5, each times side.
		for (int k = 0; k < 4; k++)
			robotAnchors[k] = Make.Object("RobotAnchor" + k, init, init.position + new Vector3(side * (0.5f - k), 0, 1.5f)).transform;
		// The robot starts at the anchor's centre, 1.5 up the track, tagged Enemy, with both wall
		// clips registered and its renderer turned off.
		robot = Make.Object("WallRobot" + sideName, init, init.position + new Vector3(0, 0, 1.5f));
		robot.tag = "Enemy";
		Make.Box(robot, new Vector3(1, 2, 1), false).center = new Vector3(0, 1, 0);
		Make.Animation(robot, walls.robotPush, walls.robotHide);
		robot.AddComponent<SkinnedMeshRenderer>().enabled = false;
	}
}
