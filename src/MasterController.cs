/*
 * Drives the game as a state machine over the static GameStatus. Update polls
 * gui_controller.command each frame, resets it to none and turns choices into state changes, and
 * ChangeGameStatus does each state's sound, GUI, score and scene-loading work. The level scene
 * reports back through LevelAnimaticDone, LevelLose, LevelWin and the announce calls. Timed
 * coroutines then move from the win or lose states to endLevelWin or endGame. Static Difficulty,
 * Lives and selectedCharacterType are read by the level code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MasterController : MonoBehaviour {
	public static GameState GameStatus;

	public static CharacterType selectedCharacterType;
	
	public GUIController gui_controller;
	public CollectibleController collectible_controller;
	public ScoreController score_controller;
	public SceneLoadController sceneLoad_controller;
	public SoundController sound_controller;
	
	int inLevelNumber;
	
	[HideInInspector]
	public string inLevelName;
	
	public TeamType[] teams;
	
	[HideInInspector]
	public TeamType selectedTeam;
	
	/// <summary>
	/// Overwritten with presetDifficulty on each return to the main menu, and raised by one each
	/// time the level cycle wraps.
	/// </summary>
	public static int Difficulty = 4;
	public static int TopDifficultyLevel = 4;
	
	/// <summary>
	/// Counts the levels entered in the current cycle: preinGame counts it up and a replay counts
	/// it down first.
	/// </summary>
	public static int levelCount;
	
	int  presetDifficulty = 1;
	int	 presetLives = 3;
	public static int Lives=3;
	
	SceneNameMap nameMap = new SceneNameMap();
	
	// Use this for initialization
	void Start () {
		
		// inLevelNumber is still 0 here, so the name starts as the first map entry.
		inLevelName = nameMap.map[inLevelNumber];
		ChangeGameStatus( GameState.mainMenu );
		
		gui_controller.GUIPushAvailableTeams(teams);
	}
	//Start
	
	void ChangeGameStatus( GameState state )
	{
		GameStatus = state;
		
		switch( GameStatus )
		{
		case GameState.mainMenu :
		
			// Starting over restores difficulty, lives, the level count and all scores.
			Difficulty = presetDifficulty;
			Lives = presetLives;
			
			sound_controller.PlayAndLoop(AudioLabels.MAINMENU);
			
			levelCount=0;
			score_controller.RestartAllScores();
			
			gui_controller.ResetLevelStats();
			gui_controller.GUIMainMenu();
			
			break;
		case GameState.loadingLevel:
			
			sound_controller.StopAllSounds();
			sound_controller.PlayAndLoop(AudioLabels.LOADING);
			
			sceneLoad_controller.LoadLevel(inLevelNumber);
			gui_controller.GUILoadingLevel();
			
			break;
			
		case GameState.loadinglevelerror:
			
			gui_controller.GUIErrorLoadLevel();
			
			break;
			
		case GameState.preinGame:
			
			// levelCount wraps after the last scene: if sceneCount were 3, a fourth entry would
			// set it back to 1 and raise Difficulty by one.
			levelCount++;
			if ( levelCount > SceneNameMap.sceneCount )
			{
				levelCount = 1;
				Difficulty++;
				Debug.Log("Difficulty Went Up: "+Difficulty);
			}
			
			score_controller.ClearPreviousLevelScores();
			score_controller.RecordInitLevelLives();
			
			
			sound_controller.StopAllSounds();
			
			break;
		case GameState.inGame:
			
			gui_controller.GUIInGame();
			break;
			
		case GameState.looseLevel:
			gui_controller.GUINone();
			sound_controller.PlayOneShot( AudioLabels.ENDLEVEL_LOOSE );
			// LevelEndWaitLoose moves on to endGame after 4 seconds.
			StartCoroutine("LevelEndWaitLoose", 4f );
			
			
			break;
		case GameState.winlevel:
			gui_controller.GUINone();
			// The level score is calculated at the win, before the wait that LevelWin starts.
			score_controller.CalculateLevelScore();
			sound_controller.PlayOneShot( AudioLabels.ENDLEVEL_WIN );
			
			break;
		case GameState.endLevelWin:
			
			sound_controller.StopAllSounds();
			// Both end states stop sounds and load level 0 before the end screen's music starts.
			sceneLoad_controller.LoadLevel(0);
			
			gui_controller.GUIEndLevelWin();
			sound_controller.PlayAndLoop( AudioLabels.ENDLEVEL_MUSIC );
			
			break;
		case GameState.endGame:
			
			sound_controller.StopAllSounds();
			sceneLoad_controller.LoadLevel(0);
			
			score_controller.RecordsAAPointsToServer();
			
			gui_controller.GUIEndGame();
			sound_controller.PlayAndLoop( AudioLabels.ENDGAME_MUSIC );
			
			break;
		}
		
		
	}
	//ChangeGameStatus
	
	// Update is called once per frame
	void Update () {
		
		
		// Each handler resets command to none before acting, so a command set by the GUI is
		// handled once.
		if ( gui_controller.command == GUICommand.chooseboy )
		{
			gui_controller.command = GUICommand.none;
			selectedCharacterType = CharacterType.boy;
		}
		if ( gui_controller.command == GUICommand.choosegirl )
		{
			gui_controller.command = GUICommand.none;
			selectedCharacterType = CharacterType.girl;
		}
		if ( gui_controller.command == GUICommand.teamselected )
		{
			gui_controller.command = GUICommand.none;
			// teamListEntry indexes teams directly, so it must lie within the array set in the
			// inspector.
			selectedTeam = teams[gui_controller.teamListEntry];
			
			inLevelNumber = gui_controller.levelToLoad;
			// Clearing the name makes the loading check below wait until the new level scene
			// writes its own name back.
			inLevelName = string.Empty;
			
			sound_controller.StopFXSounds();
			
			ChangeGameStatus( GameState.loadingLevel );
		}
		if ( gui_controller.command == GUICommand.loadLevel )
		{
			gui_controller.command = GUICommand.none;
			
			inLevelNumber = gui_controller.levelToLoad;
			inLevelName = string.Empty;
			
			sound_controller.StopFXSounds();
			
			ChangeGameStatus( GameState.loadingLevel );
		}
		if ( gui_controller.command == GUICommand.replayLevel )
		{
			gui_controller.command = GUICommand.none;
			
			inLevelName = string.Empty;
			
			// A replay removes this level's points from the total before the level loads again,
			// and takes back its count, which preinGame adds again.
			score_controller.UndoTotalScore();
			levelCount--;
			
			ChangeGameStatus( GameState.loadingLevel );
			
		}
		if ( gui_controller.command == GUICommand.pausegame )
		{
			gui_controller.command = GUICommand.none;
			IPausable.Pause = true;
			
			sound_controller.PauseAllGameSounds();
			
			gui_controller.GUIPausedGame();
			
			// The blur on the main camera is optional: pausing turns it on when present, and
			// continuing turns it off.
			BlurEffect blur = (BlurEffect) Camera.mainCamera.GetComponent(typeof(BlurEffect));
			if ( blur != null )
			{
				blur.enabled =true;
			}
		}//if
		if ( gui_controller.command == GUICommand.continueGame )
		{
			gui_controller.command = GUICommand.none;
			IPausable.Pause = false;
			
			sound_controller.ResumeAllGameSounds();
			
			gui_controller.GUIInGame();
			
			BlurEffect blur = (BlurEffect) Camera.mainCamera.GetComponent(typeof(BlurEffect));
			if ( blur != null )
			{
				blur.enabled =false;
			}
		}//if
		if ( gui_controller.command == GUICommand.mainmenupause )
		{
			gui_controller.command = GUICommand.none;
			
			sceneLoad_controller.LoadLevel(0);
			IPausable.Pause = false;
			
			ChangeGameStatus(GameState.mainMenu);
		}
		
		if ( gui_controller.command == GUICommand.mainmenu )
		{
			gui_controller.command = GUICommand.none;
			
			sound_controller.StopAllSounds();
			
			ChangeGameStatus( GameState.mainMenu );
		}
		
		// While loading, the GUI gets the download percent each frame. An error switches to the
		// error state and clears the flag so it is reported once.
		if (GameStatus == GameState.loadingLevel)
		{
			if ( !sceneLoad_controller.downloaderror )
			{
				gui_controller.GUISetLoadedLevelPercent( sceneLoad_controller.downloadpercent );
			}
			else
			{
				ChangeGameStatus( GameState.loadinglevelerror );
				sceneLoad_controller.downloaderror = false;
			}
			 
			
			// The level scene's LevelController writes its name into inLevelName in Awake. A match
			// means the scene is up, so the state moves to preinGame.
			if ( inLevelName == nameMap.map[inLevelNumber] )
			{
				ChangeGameStatus( GameState.preinGame);
				StartCoroutine( "LevelStartDelay" );
			}
		}
		
		if ( gui_controller.command == GUICommand.fullscreenon )
		{
			gui_controller.command = GUICommand.none;
			IFullScreen.FullScreen = true;
		}
		if ( gui_controller.command == GUICommand.fullscreenoff )
		{
			gui_controller.command = GUICommand.none;
			IFullScreen.FullScreen = false;
		}
		if ( gui_controller.command == GUICommand.soundson )
		{
			gui_controller.command = GUICommand.none;
			IMute.Mute = false;
		}
		if ( gui_controller.command == GUICommand.soundsoff )
		{
			gui_controller.command = GUICommand.none;
			IMute.Mute = true;
		}
		if ( gui_controller.command == GUICommand.resetscore )
		{
			gui_controller.command = GUICommand.none;
			score_controller.ResetScores();
		}//if
		
		if ( gui_controller.command == GUICommand.pausegame )
		{
			gui_controller.command = GUICommand.none;
			IPausable.Pause = true;
			
			sound_controller.PauseAllGameSounds();
			
			gui_controller.GUIPausedGame();
			BlurEffect blur = (BlurEffect) Camera.mainCamera.GetComponent(typeof(BlurEffect));
			if ( blur != null )
			{
				blur.enabled =true;
			}
		}//if
		if ( gui_controller.command == GUICommand.continueGame )
		{
			gui_controller.command = GUICommand.none;
			IPausable.Pause = false;
			
			sound_controller.ResumeAllGameSounds();
			
			gui_controller.GUIInGame();
			BlurEffect blur = (BlurEffect) Camera.mainCamera.GetComponent(typeof(BlurEffect));
			if ( blur != null )
			{
				blur.enabled =false;
			}
		}//if
		if ( gui_controller.command == GUICommand.mainmenupause )
		{
			gui_controller.command = GUICommand.none;
			
			sceneLoad_controller.LoadLevel(0);
			IPausable.Pause = false;
			
			ChangeGameStatus(GameState.mainMenu);
		}//if
		
		
		// The P key only sets a command that the handlers above act on in the next frame, toggling
		// by gui_controller.gamepaused. It is ignored while a challenge is showing.
		if ( GameStatus == GameState.inGame && !gui_controller.challengeUp )
		{
			
			if (Input.GetKeyUp(KeyCode.P))
			{
				if ( !gui_controller.gamepaused )
				{
					gui_controller.command = GUICommand.pausegame;
				}
				else
				{
					gui_controller.command = GUICommand.continueGame;
				}
				
			}
			
		}
		
	}
	//Update
	
	IEnumerator LevelStartDelay()
	{
		yield return new WaitForSeconds(0.2f);
		
	}
	//LevelStartDelay
	
	public void IsLevelAnimatic()
	{
		gui_controller.GUIPlayAnimatic();
	}
	//IsLevelAnimatic
	
	public void LevelAnimaticDone()
	{
		ChangeGameStatus( GameState.inGame);
	}
	//levelAnimaticDone
	
	public void LevelLose()
	{
		sound_controller.StopAllSounds();
		ChangeGameStatus( GameState.looseLevel );
	}//LevelLose
	
	public void LevelWin( float waitTime )
	{
		sound_controller.StopAllSounds();
		ChangeGameStatus( GameState.winlevel );
		// waitTime comes from the level's win event, which also times the camera switch there.
		StartCoroutine("LevelEndWaitWin", waitTime );
	}//LevelWin
	
	IEnumerator LevelEndWaitLoose( float seconds )
	{
		yield return new WaitForSeconds(seconds);
		ChangeGameStatus( GameState.endGame);
		
	}//LevelEndWaitLoose
	
	
	IEnumerator LevelEndWaitWin( float seconds )
	{
		yield return new WaitForSeconds(seconds);
		// Only the last scene of a cycle at the top difficulty ends the game; every other win goes
		// to endLevelWin.
		if ( Difficulty == TopDifficultyLevel && levelCount == SceneNameMap.sceneCount )
		{
			ChangeGameStatus( GameState.endGame);
		}
		else
		{
			ChangeGameStatus( GameState.endLevelWin);
		}
	}//LevelEndWaitWin
	
	public void BroadcastProgress( float prgMainChar, float progMinion)
	{
		gui_controller.SetProgressValues( prgMainChar, progMinion );
	}
	//BroadcastProgress
	
	public void AnnounceGameStart()
	{
		StartCoroutine("AnnounceGUIStart");
	}//AnnounceGameStart
	
	IEnumerator AnnounceGUIStart()
	{
		// Runs when the runner starts auto-running; the ready-go sound and banner follow one
		// second later.
		yield return new WaitForSeconds(1);
		sound_controller.PlayOneShot( AudioLabels.INGAME_REDYGO );
		gui_controller.GUIAnnounceStart();
	}//AnnounceGUIStart
	
	public void AnnounceCareful( AnnonceDecalType type )
	{
		if ( type == AnnonceDecalType.careful )
		{
			sound_controller.PlayOneShot( AudioLabels.CAREFUL );
		}
		else
		{
			sound_controller.PlayOneShot( AudioLabels.WATCHOUT );
		}
		gui_controller.GUIAnnounceCareful(type);
	}//AnnounceCareful
	
	public void PushGUIRobotCaptions(int which)
	{
		// At difficulty 1 with no level counted, -1 is passed instead of the requested caption.
		if ( Difficulty == 1 && levelCount == 0 )
		{
			which=-1;
		}
		gui_controller.GUIShowRobotText(which);
	}//PushGUIRobotCaptions
}
