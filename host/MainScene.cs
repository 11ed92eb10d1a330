// The Main scene as the Unity player would load it: the persistent controllers under a LockLoad
// root, with every inspector field the scripts read filled in.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build fills one Main scene: a camera, plus a LockLoad root whose children are the controllers.
/// It then wires their references, GUI arrays and sizes, audio clips, and fixed score and quality
/// values.
/// </summary>
public static class MainScene
{
	/// <summary>
	/// These label groups pick each clip's audio source in Build; a label in no group plays on FX1.
	/// </summary>
	static readonly string[] musicLabels = { AudioLabels.MAINMENU, AudioLabels.LOADING, AudioLabels.ENDLEVEL_MUSIC, AudioLabels.ENDGAME_MUSIC };
	static readonly string[] uiLabels = { AudioLabels.BUTTON_CLICK, AudioLabels.SCORE_COUNT, AudioLabels.NEW_HIGH_SCORE, AudioLabels.LEVEL_UP,
		AudioLabels.ARROW_UP, AudioLabels.ARROW_DOWN, AudioLabels.ARROW_LEFT, AudioLabels.ARROW_RIGHT, AudioLabels.ARROW_CORRECT, AudioLabels.ARROW_WRONG };
	static readonly string[] voiceLabels = { AudioLabels.INIT_ROBOT_MENANCING, AudioLabels.INIT_ROBOT_CONFIDENT, AudioLabels.INIT_ROBOT_ANGRY,
		AudioLabels.CAREFUL, AudioLabels.WATCHOUT, AudioLabels.INGAME_REDYGO, AudioLabels.END_PRACTICE, AudioLabels.END_OK, AudioLabels.END_NICE,
		AudioLabels.END_DIDIT, AudioLabels.END_AWESOME };
	static readonly string[] enemyLabels = { AudioLabels.ENEMY_POP, AudioLabels.ENEMY_GO, AudioLabels.ENEMY_PUSH };
	static readonly string[] eventLabels = { AudioLabels.DUNK_CHEERS, AudioLabels.PREDUNK, AudioLabels.ENDLEVEL_WIN, AudioLabels.ENDLEVEL_LOOSE };

	/// <summary>The teams offered on the team screen.</summary>
	public static readonly string[] TeamNames = { "Blue Comets", "Red Rockets", "Green Giants", "Gold Hornets" };

	/// <summary>
	/// Texture name lists for GUIController arrays, keyed by field name and handed to
	/// Make.Inspector together with GuiSize.
	/// </summary>
	static readonly Dictionary<string, string[]> guiArrays = new Dictionary<string, string[]>
	{
		{ "guiBGTextures", new[] { "mainmenu bg", "howtoplay bg", "hero bg", "team bg", "loading bg", "load error bg", "level won bg", "level lost bg", "settings bg", "paused bg", "game over bg" } },
		{ "guiTextures", new[] { "MAIN MENU", "HOW TO PLAY", "CHOOSE YOUR HERO", "CHOOSE YOUR TEAM", "LOADING", "LOAD ERROR", "LEVEL COMPLETE", "LEVEL LOST", "SETTINGS", "PAUSED", "GAME OVER girl", "GAME OVER boy", "GAME OVER girl points", "GAME OVER boy points" } },
		{ "loadingBarStates", new[] { "bar 0%", "bar 10%", "bar 20%", "bar 30%", "bar 40%", "bar 50%", "bar 60%", "bar 70%", "bar 80%", "bar 90%", "bar 100%" } },
		{ "guiTexturesHints", new[] { "hint: steer with the arrows", "hint: jump over the walls", "hint: collect coins" } },
		{ "rightArrowImages", new[] { "RIGHT", "RIGHT dropped", "RIGHT captured" } },
		{ "leftArrowImages", new[] { "LEFT", "LEFT dropped", "LEFT captured" } },
		{ "downArrowImages", new[] { "DOWN", "DOWN dropped", "DOWN captured" } },
		{ "upArrowImages", new[] { "UP", "UP dropped", "UP captured" } },
		{ "inGameSkillBar", new[] { "skill bar 1", "skill bar 2", "skill bar 3", "skill bar 4", "skill bar 5" } },
		{ "inGameJumpBar", new[] { "jump bar 1", "jump bar 2", "jump bar 3" } },
		{ "inGameIconJump", new[] { "jump icon", "jump icon lit" } },
		{ "inGameIconHealth", new[] { "lives icon", "lives icon flash", "lives icon warning" } },
		{ "inGameIconCoin", new[] { "coin icon", "coin icon flash" } },
		{ "challengeCaptionEndTextures", new[] { "AVERAGE DUNK", "GOOD DUNK", "GREAT DUNK", "AWESOME DUNK", "WORLD CLASS DUNK" } },
		{ "announceStartImages", new[] { "READY", "SET", "GO", "RUN" } },
		{ "decalCareful", new[] { "CAREFUL", "WATCH OUT" } },
		{ "init_robot_menance_textures", new[] { "robot: menace 1", "robot: menace 2" } },
		{ "init_robot_confident_textures", new[] { "robot: confident 1", "robot: confident 2" } },
		{ "init_robot_angry_textures", new[] { "robot: angry 1", "robot: angry 2" } },
		{ "endLevelBadageCharacter", new[] { "boy badge", "girl badge" } },
		{ "endLevelDiffBadage", new[] { "skill 1 badge", "skill 2 badge", "skill 3 badge", "skill 4 badge" } },
		{ "endLevelDunkStars", new[] { "1 star", "2 stars", "3 stars", "4 stars", "5 stars" } }
	};

	/// <summary>
	/// Pixel size per GUIController field: button styles get button sizes, backgrounds get 960 by
	/// 600, the text and hint textures get 800 by 400 to match guiResolution, and everything else
	/// gets 64 by 32.
	/// </summary>
	static (int, int) GuiSize(string field)
	{
		switch (field)
		{
			case "buttonThinStyle": case "buttonThinAuxStyle": return (170, 60);
			case "buttonBigStyle": case "buttonBigAuxStyle": return (230, 80);
			case "buttonGirlStyle": case "buttonBoyStyle": return (134, 180);
			case "pauseButtonStyle": return (60, 60);
			case "guiBGTextures": return (960, 600);
			case "guiTextures": case "guiTexturesHints": return (800, 400);
			default: return (64, 32);
		}
	}

	public static void Build()
	{
		GameObject camera = Make.Object("Main Camera", null, new Vector3(0, 1, -10));
		camera.tag = "MainCamera";
		Make.Add<Camera>(camera);

		// Every controller below is created as a child of this LockLoad root.
		Transform root = Make.Object("LockLoad", null).transform;
		Make.Add<LockLoad>(root.gameObject);

		// There are thirteen children in all. IPausable, IFullScreen and IMute are added but not
		// kept, since nothing below sets their fields.
		MasterController master = Make.Child<MasterController>("MasterController", root, Vector3.zero);
		GUIController gui = Make.Child<GUIController>("GUIController", root, Vector3.zero);
		SoundController sound = Make.Child<SoundController>("SoundController", root, Vector3.zero);
		ScoreController score = Make.Child<ScoreController>("ScoreController", root, Vector3.zero);
		CookieManager cookies = Make.Child<CookieManager>("CookieManager", root, Vector3.zero);
		ArenaAPIController arena = Make.Child<ArenaAPIController>("ArenaAPI", root, Vector3.zero);
		CollectibleController collectibles = Make.Child<CollectibleController>("CollectibleController", root, Vector3.zero);
		SceneLoadController sceneLoad = Make.Child<SceneLoadController>("SceneLoadController", root, Vector3.zero);
		GlobalsController globals = Make.Child<GlobalsController>("GlobalsController", root, Vector3.zero);
		Make.Child<IPausable>("IPausable", root, Vector3.zero);
		Make.Child<IFullScreen>("IFullScreen", root, Vector3.zero);
		Make.Child<IMute>("IMute", root, Vector3.zero);
		QualityAutomater quality = Make.Child<QualityAutomater>("QualityAutomater", root, Vector3.zero);

		master.gui_controller = gui;
		master.collectible_controller = collectibles;
		master.score_controller = score;
		master.sceneLoad_controller = sceneLoad;
		master.sound_controller = sound;
		// One TeamType per team name, each with a 300 by 190 logo and a 32 by 32 coin texture
		// named after the team.
		master.teams = new TeamType[TeamNames.Length];
		for (int i = 0; i < TeamNames.Length; i++)
		{
			master.teams[i] = new TeamType
			{
				teamName = TeamNames[i],
				guiLogo = Make.Texture(TeamNames[i] + " logo", 300, 190),
				coinTexture = Make.Texture(TeamNames[i] + " coin", 32, 32)
			};
		}

		gui.sound_controller = sound;
		gui.score_controller = score;
		// The GUI resolution matches the 800 by 400 size GuiSize gives the text textures.
		gui.guiResolution = new Vector2(800, 400);
		Make.Inspector(gui, guiArrays, GuiSize);
		// The style names are set after Make.Inspector fills the styles, and they give
		// HostGame.Click the names GIRL, BOY and PAUSE to match.
		gui.buttonGirlStyle.name = "GIRL";
		gui.buttonBoyStyle.name = "BOY";
		gui.pauseButtonStyle.name = "PAUSE";

		// Seven sources, each a child of the sound controller placed at its position.
		sound.source_ambiance = Source("source_ambiance", sound.transform);
		sound.source_music = Source("source_music", sound.transform);
		sound.source_voice = Source("source_voice", sound.transform);
		sound.source_ui = Source("source_ui", sound.transform);
		sound.source_fx1 = Source("source_fx1", sound.transform);
		sound.source_fx2 = Source("source_fx2", sound.transform);
		sound.source_fx3 = Source("source_fx3", sound.transform);
		List<AudioClipInfo> clips = new List<AudioClipInfo>();
		// Each public field of AudioLabels is read as a label string, and the first group that
		// contains it picks the source. For example, ENEMY_POP goes to FX2 with a 1 s clip; only
		// music labels get 60 s clips.
		foreach (System.Reflection.FieldInfo label in typeof(AudioLabels).GetFields())
		{
			string name = (string)label.GetValue(null);
			AudioSourceType source = AudioSourceType.FX1;
			if (System.Array.IndexOf(musicLabels, name) >= 0) source = AudioSourceType.MUSIC;
			else if (System.Array.IndexOf(uiLabels, name) >= 0) source = AudioSourceType.UI;
			else if (System.Array.IndexOf(voiceLabels, name) >= 0) source = AudioSourceType.VOICE;
			else if (System.Array.IndexOf(enemyLabels, name) >= 0) source = AudioSourceType.FX2;
			else if (System.Array.IndexOf(eventLabels, name) >= 0) source = AudioSourceType.FX3;
			float length = source == AudioSourceType.MUSIC ? 60f : 1f;
			clips.Add(new AudioClipInfo { label = name, data = Make.Clip(name, length), source = source });
		}
		sound.globalAudioList = clips.ToArray();

		score.gui_controller = gui;
		score.cookie_controller = cookies;
		score.aa_controller = arena;
		// Fixed values the score controller is given.
		score.levelDunkClassValue = 1000;
		score.levelCoinsValue = 10;
		score.jumpsLeftValue = 50;
		score.aaPointsPerLevel = 5;

		arena.score_controller = score;
		collectibles.gui_controller = gui;
		collectibles.score_controller = score;
		// The asset bundle version and the game version are fixed here.
		sceneLoad.assetBundleVersion = 1;
		globals.gameVersion = "1.0";

		// The frame rate bounds and switch threshold for QualityAutomater are fixed here.
		quality.maxFrameRate = 60;
		quality.minFrameRate = 20;
		quality.switchThreshold = 10;
	}

	/// <summary>
	/// Creates a child AudioSource placed at the parent's position.
	/// </summary>
	static AudioSource Source(string name, Transform parent)
	{
		return Make.Child<AudioSource>(name, parent, parent.position);
	}
}
