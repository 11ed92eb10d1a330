/*
 * Runs the game's whole immediate-mode Unity GUI. OnGUI draws whichever screen the public state
 * field selects. Menu buttons either change state directly or set the public command field, which
 * nothing in this class reads back. Game code pushes data in through the public GUI* and Set*
 * methods, and short coroutines time the flashes, slide-in announcements and the end-level score
 * count-up. Update moves the sliding elements a step each frame, and OnGUI only reads their
 * positions. Layout is rebuilt on every OnGUI pass from the screen centre and guiResolution, so
 * fixed pixel offsets are relative to a guiResolution-sized panel centred on screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Single MonoBehaviour holding all screen state; public methods are entry points for game code,
/// private coroutines and Update drive animation, OnGUI only draws and reacts to clicks.
/// </summary>
public class GUIController : MonoBehaviour
{
	/// <summary>
	/// Property for the GUICommand command
	/// </summary>
	[HideInInspector]
	public GUICommand command = GUICommand.none;

	/// <summary>
	/// Property for the GUIState state
	/// </summary>
	[HideInInspector]
	public GUIState state = GUIState.none;

	/// <summary>
	/// PlayButtonSound and every challenge, decal and score sequence call into this without a null
	/// check, so it must be assigned before any button is clicked.
	/// </summary>
	public SoundController sound_controller;
	/// <summary>
	/// Read by the main menu, end-level and end-game screens for scores, counts and FormatScore, so
	/// it must be assigned before those methods run.
	/// </summary>
	public ScoreController score_controller;

	/// <summary>
	/// Screen to return to when the reset-scores alert closes; set when settings opens and again
	/// when the alert opens, so the alert goes back to settings.
	/// </summary>
	private GUIState prevstate_level1 = GUIState.none;

	//Resolution control
	private Vector2 centerPoint = Vector2.zero;
	/// <summary>
	/// Size of the design panel; anchorPoint becomes its top-left corner once it is centred.
	/// Example: a 1024 x 768 screen with 800 x 400 gives centre (512, 384) and anchor (112, 184).
	/// </summary>
	public Vector2 guiResolution = Vector2.zero;
	Vector2 anchorPoint = Vector2.zero;

	//Surface elements
	public Texture2D[] guiBGTextures;
	/// <summary>
	/// Indexed by screen in OnGUI: 0 main menu, 1 how to play, 2 character select, 3 team select, 5
	/// load error, 6 level won, 7 level lost, 8 settings and reset alert, 9 pause, 10 to 13 end
	/// game.
	/// </summary>
	public Texture2D[] guiTextures;
	/// <summary>
	/// Frames of the loading bar; OnGUI picks one in proportion to percentLoadedLevel, so the last
	/// frame stands for 100 percent.
	/// </summary>
	public Texture2D[] loadingBarStates;

	///<summary>
	///guiTexturesHints array with the different loading textures to be displayed
	/// </summary>
	public Texture2D[] guiTexturesHints;

	///<summary>
	///Textures GUI variable for the current hint that is displayed
	/// </summary>
	private Texture2D guiTextureHint;

	///<summary>
	///Contains the list of teams for selecting
	/// </summary>
	TeamType[] teams;

	///<summary>
	///Which entry of the team list is selected
	/// </summary>
	[HideInInspector]
	public int teamListEntry = 0;

	///<summary>
	///Contains the different team names from the teams type
	/// </summary>
	string[] teamNames;

	///<summary>
	///All blue style for the team select scroll list
	/// </summary>
	public GUIStyle teamsListStyle;

	///<summary>
	///Control for scrolling the team list
	/// </summary>
	private Vector2 teamScrollPosition = Vector2.zero;

	/// <summary>
	/// Flag to know whether the game is paused or not
	/// </summary>
	[HideInInspector]
	public bool gamepaused = false;

	/// <summary>
	/// Which level to load
	/// </summary>
	[HideInInspector]
	public int levelToLoad = 0;

	/// <summary>
	/// Read on a 0 to 100 scale, since OnGUI divides it by 100 before choosing a loading bar frame.
	/// </summary>
	private float percentLoadedLevel = 0;

	//Black styles
	public GUIStyle blackStyle;
	public GUIStyle blackTransparentStyle;

	//Generic styles
	public GUIStyle genericStyle;
	public GUIStyle genericStyleCentered;

	//Buttons
	public GUIStyle buttonBigStyle;
	public GUIStyle buttonBigAuxStyle;
	public GUIStyle buttonThinStyle;
	public GUIStyle buttonThinAuxStyle;
	public GUIStyle buttonGirlStyle;
	public GUIStyle buttonBoyStyle;
	public GUIStyle pauseButtonStyle;

	//Slider
	public Texture2D selectSliderBG;
	public Texture2D selectSliderThumb;
	public Texture2D selectSliderTransp;

	public GUIStyle scrollBarThumbStyle;

	public GUIStyle scrollBarGenericStyle;

	public Texture2D[] rightArrowImages;
	public Texture2D[] leftArrowImages;
	public Texture2D[] downArrowImages;
	public Texture2D[] upArrowImages;

	/// <summary>
	/// One texture array per challenge key, in key order; OnGUI uses entry 0 while an arrow waits
	/// and entry 2 once it has been captured, and KillChallengeStep takes entry 1 for arrows that
	/// fall.
	/// </summary>
	List<Texture2D[]> arrowsTexture;

	[HideInInspector]
	public bool challengeUp = false;

	/// <summary>
	/// Keys of the current challenge in order; WaitNextArrowSound walks it to play one sound per
	/// key.
	/// </summary>
	private List<KeyCode> challengeKeyList;
	/// <summary>
	/// Index of the last key captured, or -1 when none has been; OnGUI draws every arrow up to this
	/// index as captured.
	/// </summary>
	private int capturedKey = -1;

	/// <summary>
	/// True while the failed arrows fall; Update clears it once they are below the screen.
	/// </summary>
	private bool deadChallengeStep = false;
	/// <summary>
	/// Copy of capturedKey taken on failure, so only arrows past it fall, even if capturedKey
	/// changes later.
	/// </summary>
	private int deadCapturedKey = -1;

	/// <summary>
	/// Number of keys in the current challenge; OnGUI draws layouts only for counts 1 to 4.
	/// </summary>
	private int arrowsCount = 0;


	//IN GAME
	public Texture2D inGameLabelScore;
	public Texture2D inGameLabelSkill;
	public Texture2D[] inGameSkillBar;
	public Texture2D inGameLabelHealth;
	public Texture2D inGameLabelCoins;

	public Texture2D inGameLabelProgress;

	public GUIStyle inGameProgressBar;


	/// <summary>
	/// Indexed by levelBarJumpCount - 1, so entry 0 is the bar shown for one jump.
	/// </summary>
	public Texture2D[] inGameJumpBar;

	/// <summary>
	/// Two frames that OnGUI swaps while addingJumpBar is set, which makes the icon flash.
	/// </summary>
	public Texture2D[] inGameIconJump;
	public Texture2D[] inGameIconHealth;
	public Texture2D[] inGameIconCoin;
	public Texture2D inGameIconBall;
	public Texture2D inGameIconGoal;

	public GUIStyle inGameTextBGStyle;
	public GUIStyle inGameTextStyle;
	public GUIStyle inGameTextALTBGStyle;
	public GUIStyle inGameTextALTStyle;
	public GUIStyle inGameTextBGStyleLeft;
	public GUIStyle inGameTextStyleLeft;

	//Progress for the Stopbar
	private float totalBarSize = 215f;
	/// <summary>
	/// Fractions of the level run; OnGUI scales each by the 215 px bar width, so 0.5 gives a 107.5
	/// px bar.
	/// </summary>
	private float currMainCharProgress = 0;
	private float currMinionProgress = 0;

	//Coin values
	private int levelTotCoins = 0;
	/// <summary>
	/// Held true for 0.2 s after a coin arrives, so OnGUI shows the highlighted coin icon for that
	/// span.
	/// </summary>
	private bool addingCoins = false;

	//Jump values
	private int levelBarJumpCount = 0;
	/// <summary>
	/// Held true for 0.2 s after the jump count rises; it swaps the jump icon frame.
	/// </summary>
	private bool addingJumpBar = false;

	//Challenge animation variables
	private float animatedYArrow1Val = 0;
	/// <summary>
	/// Current Y of each arrow flying off after capture; SetChallengeKey centres them and Update
	/// moves them upward.
	/// </summary>
	private float animatedYArrow2Val = 0;
	private float animatedYArrow3Val = 0;
	private float animatedYArrow4Val = 0;

	/// <summary>
	/// True while the matching arrow is still flying; CaptureKey sets it and Update clears it at
	/// the top of the screen.
	/// </summary>
	bool animatedYArrow1 = false;
	bool animatedYArrow2 = false;
	bool animatedYArrow3 = false;
	bool animatedYArrow4 = false;


	//TITLE
	private bool mainMenuShowHighScore = false;
	/// <summary>
	/// Preformatted high score text, built once in GUIShowHighScores rather than on every OnGUI
	/// pass.
	/// </summary>
	private string mainMenuHighScoreDisplay = string.Empty;

	public GUIStyle mainMenuHighScoreLabelStyle;
	public GUIStyle mainMenuHighScoreNumberStyle;
	public GUIStyle mainMenuHighScoreLabelBGStyle;
	public GUIStyle mainMenuHighScoreBGStyle;

	//DECALCAPTURE
	public Texture2D[] challengeCaptionEndTextures;
	/// <summary>
	/// Failed-state textures (entry 1 of each arrow) captured by KillChallengeStep.
	/// </summary>
	private List<Texture2D> deadArrowsTexture;
	/// <summary>
	/// Shared Y of all falling arrows, moved by Update towards animatedTargetY.
	/// </summary>
	private float animatedY;
	/// <summary>
	/// Set just below the screen bottom, so the arrows leave the view before the animation ends.
	/// </summary>
	private float animatedTargetY;


	//STARTUP DECALS
	public Texture2D[] announceStartImages; // one for each levelcount x4
	/// <summary>
	/// Which start image is showing; WaitForAnnounceNext advances it and resets it to 0 after the
	/// last one.
	/// </summary>
	private int announceCounter = 0;
	/// <summary>
	/// Seconds each start image stays before the next starts, read as
	/// announceWait[announceCounter], so it needs one entry per start image.
	/// </summary>
	private float[] announceWait = new float[] {0.7f, 0.7f, 0.7f, 0.8f};
	/// <summary>
	/// Seconds a decal rests at the centre before sliding out; each caller sets its own value (0.2,
	/// 0.5 or 1).
	/// </summary>
	private float announceHoldTime = 0.2f;

	/// <summary>
	/// Decal being slid across the screen; the start announcements, the careful warning and the
	/// dunk caption all share it and the three flags below.
	/// </summary>
	private Texture2D currentStartImage;

	/// <summary>
	/// announcingStart makes OnGUI draw the decal; announcingIn and announcingOut select which
	/// slide Update runs.
	/// </summary>
	private bool announcingStart = false;
	private bool announcingIn = false;
	private bool announcingOut = false;
	/// <summary>
	/// X of the decal's left edge, moved by Update from off the left, to the centre, then to the
	/// right edge.
	/// </summary>
	private float announceAnchor_x;

	private Texture2D currentAnnounceDecal;
	public Texture2D[] decalCareful;

	public Texture2D init_robot_special_texture;

	public Texture2D[] init_robot_menance_textures;
	public Texture2D[] init_robot_confident_textures;
	public Texture2D[] init_robot_angry_textures;

	/// <summary>
	/// Robot text in use and its Y; the text starts at the screen bottom edge, rises into view and
	/// drops back.
	/// </summary>
	private Texture2D curr_robot_text;
	private float anchorRobotText_Y;

	/// <summary>
	/// robotTextUp lets OnGUI draw the text; the fade flags select which direction Update moves it.
	/// </summary>
	private bool robotTextUp = false;
	private bool robotTextFadeIn = false;
	private bool robotTextFadeOut = false;


	//END LEVEL
	private bool showEndLevelButtons = false;

	/// <summary>
	/// Indexed by the selected character type cast to int, so its order must follow that enum.
	/// </summary>
	public Texture2D[] endLevelBadageCharacter;
	/// <summary>
	/// Indexed by Difficulty - 1 when a level ends and by Difficulty when a new difficulty is
	/// shown.
	/// </summary>
	public Texture2D[] endLevelDiffBadage;
	/// <summary>
	/// Indexed by levelDunkClassStars - 1, so entry 0 is the one-star texture.
	/// </summary>
	public Texture2D[] endLevelDunkStars;
	public Texture2D endLevelBadageCoin;
	public Texture2D endLevelBadageJump;
	public Texture2D endLevelBadageDunk;

	public Texture2D endLevelTotalScoreLabel;
	public Texture2D endLevelNewHighScoreLabel;

	public GUIStyle enLevelCountScoreStyle;
	public GUIStyle enLevelCountScoreBGStyle;
	public GUIStyle enLevelPartiatScoreStyle;
	public GUIStyle enLevelPartiatScoreBGStyle;
	public GUIStyle enLevelTotalScoreStyle;
	public GUIStyle enLevelTotalScoreBGStyle;

	/// <summary>
	/// Count-up state for the coin badge: the current value, the two strings of the "count x value"
	/// line, and the text drawn under it.
	/// </summary>
	private int coinScoreDisplayInt = 0;
	private string coinPointValue = string.Empty;
	private string coinCount = string.Empty;
	private string coinScoreDisplay = string.Empty;

	/// <summary>
	/// The 20 intermediate values the coin count-up steps through, and the index of the next one.
	/// </summary>
	private int[] endLevelCoinScoreValues;
	private int endLevelCoinScoreValueCount = 0;

	private int jumpScoreDisplayInt = 0;
	private string jumpPointValue = string.Empty;
	private string jumpCount = string.Empty;
	private string jumpScoreDisplay = string.Empty;

	private int[] endLevelJumpScoreValues;
	private int endLevelJumpScoreValueCount = 0;

	private string dunkScoreDisplay = string.Empty;
	private int dunkScoreDisplayInt = 0;

	private int[] endLevelDunkScoreValues;
	private int endLevelDunkScoreValueCount = 0;

	private string scoreDisplay = string.Empty;
	private int scoreDisplayInt = 0;

	/// <summary>
	/// Intermediate values added on top of the score from before this level while the grand total
	/// counts up.
	/// </summary>
	private int[] endLevelScoreValues;
	private int endLevelScoreValueCount = 0;

	/// <summary>
	/// Swaps the grand total caption for the new-high-score one once the count-up finishes.
	/// </summary>
	private bool showHighScoreLabel = false;

	private Texture2D currentLevelTexture;
	private Texture2D currentDunkStarTexture;

	//END GAME
	private int score_currentlevel = 0;

	public Texture2D endGameLabelScore;
	public Texture2D endGameLabelHighScore;

	public GUIStyle endGameTotalScoreStyle;
	public GUIStyle endGameTotalScoreBGStyle;

	/// <summary>
	/// Score caption on the end-game screen, chosen in GUIEndGame by whether a new high score was
	/// set.
	/// </summary>
	private Texture2D currentEndGameScoreLabel;
	/// <summary>
	/// Score text on the in-game HUD, set as given by GUISetScore and reset to "0" by
	/// ResetLevelStats.
	/// </summary>
	private string currentScore = "0";
	private string endScoreDisplay = "0";

	//NEW ADDED PLUS AP

	public GUIStyle aaPointsStyle;
	public GUIStyle aaPointsBGStyle;

	/// <summary>
	/// Shown on the end-game screen while aaPointsGranted is true; clicking main menu there clears
	/// the flag.
	/// </summary>
	private float finalAAPoints = 0;
	private bool aaPointsGranted = false;


	/// <summary>
	/// Index of the key whose sound plays next; starts at -1 because WaitNextArrowSound increments
	/// before it plays.
	/// </summary>
	private int arrowChallengeSoundCount = -1;


	/// <summary>
	/// When true, OnGUI first covers the whole screen with blackStyle, whose background each screen
	/// swaps in; screens set it during a pass, so it takes effect on the next pass.
	/// </summary>
	private bool blackUp
	{
		get;
		set;
	}

	/// <summary>
	/// Same idea with a see-through style, used for the pause and confirm overlays drawn on top of
	/// the previous screen.
	/// </summary>
	private bool blackTranspUp
	{
		get;
		set;
	}

	//Common methods exposed towards outside GUI Controller

	public void GUIMainMenu()
	{
		// The high score line only shows once a positive total exists; otherwise it is hidden
		// rather than shown as zero.
		if(score_controller.highestTotalScore > 0)
		{
			GUIShowHighScores(score_controller.highestTotalScore);
		}
		else
		{
			GUIHideHighScores();
		}

		//Main menu or intro/tutorial video
		state = GUIState.mainMenu;
	}

	/// <summary>
	/// Only hides the main-menu high score line; the stored text stays until the next
	/// GUIShowHighScores call.
	/// </summary>
	public void GUIHideHighScores() 
	{
		mainMenuShowHighScore = false;
	}
	

	/// <summary>
	/// Formats the score once and turns the line on; the main menu draws it only while
	/// mainMenuShowHighScore is true.
	/// </summary>
	public void GUIShowHighScores(int high_score) 
	{
		mainMenuHighScoreDisplay = score_controller.FormatScore(high_score);
		mainMenuShowHighScore = true;
	}

	/// <summary>
	/// With state none OnGUI draws nothing but whichever backdrop flags are still set.
	/// </summary>
	public void GUINone()
	{
		state = GUIState.none;
	}

	/// <summary>
	/// Picks a hint before the loading screen shows; needs at least one hint, since Random.Range
	/// over ints excludes its upper bound and always yields an index from 0 to Length - 1.
	/// </summary>
	public void GUILoadingLevel()
	{
		//loading hint
		int hintIndex = UnityEngine.Random.Range(0,guiTexturesHints.Length);
		guiTextureHint = guiTexturesHints[hintIndex];
		
		//Load the actual scene
		state = GUIState.loadingLevel;
	}
	
	//Common methods exposed towards outside GUI Controller
	public void GUIInGame()
	{
		// Clears the pause flag together with entering the game view, so both stay in step.
		gamepaused = false;
		state = GUIState.inGame;
	}
	
	/// <summary>
	/// The pause screen draws a see-through overlay only, so the frozen game view stays visible
	/// behind it.
	/// </summary>
	public void GUIPausedGame() {
		gamepaused = true;
		state = GUIState.pausedGame;
	}

	/// <summary>
	/// Shows the load error screen, whose buttons send loadLevel to retry or mainmenu.
	/// </summary>
	public void GUIErrorLoadLevel()
	{
		state = GUIState.errorloadinglevel;
	}
	
	/// <summary>
	/// Takes 0 to 100; the loading screen reads it on its next pass.
	/// </summary>
	public void GUISetLoadedLevelPercent(float percent)
	{
		percentLoadedLevel = percent;
	}

	/// <summary>
	/// The animatic screen turns the opaque backdrop off and draws only the robot text and
	/// announcements.
	/// </summary>
	public void GUIPlayAnimatic()
	{
		state = GUIState.animatic;
	}
	
	//Public methods for the game controller to use


	public void SetProgressValues(float prgMainChar, float progMinion)
	{
		// Expects fractions from 0 to 1; the HUD scales them by the bar width on each pass.
		currMainCharProgress = prgMainChar;
		currMinionProgress = progMinion;
	}

	//LIFE
	bool addingLife = false;
	/// <summary>
	/// Starts the 0.2 s highlight only when none is running, so repeated calls inside that window
	/// do not extend it.
	/// </summary>
	public void GUIAddLifeAnimation() {
		if (!addingLife) {
			addingLife = true;
			StartCoroutine("FinishAddLife");
		}
	}

	/// <summary>
	/// Ends the health highlight started by GUIAddLifeAnimation.
	/// </summary>
	IEnumerator FinishAddLife()
	{
		yield return new WaitForSeconds(0.2f);
		addingLife = false;
	}


	//COINS

	public void GUIAddCoin(int lTotCoins)
	{
		// The total is stored on every call, but the highlight timer starts only when none is
		// running, so a quick run of coins gives one 0.2 s flash.
		levelTotCoins = lTotCoins;
		if(!addingCoins)
		{
			addingCoins = true;
			StartCoroutine("FinishAddingCoins");
		}
	}

	IEnumerator FinishAddingCoins()
	{
		yield return new WaitForSeconds(0.2f);
		addingCoins = false;
	}

	//JUMPBAR

	public void GUISetJumpBar(int barcount)
	{
		// Only a rise in the count flashes the icon; a drop or an equal value just stores the new
		// count.
		if(barcount>levelBarJumpCount && !addingJumpBar)
		{
			addingJumpBar = true;
			StartCoroutine("FinishAddingJumpBar");
		}
		levelBarJumpCount = barcount;
	}

	/// <summary>
	/// Ends the jump icon flash after 0.2 s.
	/// </summary>
	IEnumerator FinishAddingJumpBar()
	{
		yield return new WaitForSeconds(0.2f);
		addingJumpBar = false;
	}

	//CHALLENGE


	public void SetChallengeKey(List<KeyCode> _challengeKeyList)
	{
		// Expects one to four arrow keys: the list sets the layout, every entry must map to an
		// arrow texture set, and entry 0 sizes all four start positions. Resets capture, starts
		// the staggered fade-in and key sounds, then sets challengeUp so the game view draws
		// arrows instead of the HUD.
		challengeKeyList = _challengeKeyList;
		arrowsCount = challengeKeyList.Count;

		arrowsTexture = new List<Texture2D[]>();
		for(int i=0;i<arrowsCount;i++)
		{
			arrowsTexture.Add(GetChallengeKeyTextures(challengeKeyList[i]));
		}
		capturedKey=-1;

		letter1Up = false;
		letter2Up = false;
		letter3Up = false;
		letter4Up = false;
		letterFadeInStep = 0;
		NextFadeWord(letterFadeInStep);
		//sound stuff
		ArrowChallengeSoundInit();
		animatedYArrow1 = false;
		animatedYArrow2 = false;
		animatedYArrow3 = false;
		animatedYArrow4 = false;
		// Each flying arrow starts vertically centred; with centre y 384 and a 100 px texture
		// every value starts at 334.
		animatedYArrow1Val = centerPoint.y - arrowsTexture[0][2].height*0.5f;
		animatedYArrow2Val = centerPoint.y - arrowsTexture[0][2].height*0.5f;
		animatedYArrow3Val = centerPoint.y - arrowsTexture[0][2].height*0.5f;
		animatedYArrow4Val = centerPoint.y - arrowsTexture[0][2].height*0.5f;

		challengeUp = true;
	}

	/// <summary>
	/// Returns null for any key other than the four arrows.
	/// </summary>
	private Texture2D[] GetChallengeKeyTextures(KeyCode letter)
	{
		Texture2D[] currentTextureArray = null;
		
		switch(letter)
		{
		case KeyCode.UpArrow:
			currentTextureArray = upArrowImages;
			break;
		case KeyCode.DownArrow:
			currentTextureArray = downArrowImages;
			break;
		case KeyCode.RightArrow:
			currentTextureArray = rightArrowImages;
			break;
		case KeyCode.LeftArrow:
			currentTextureArray = leftArrowImages;
			break;
		}
		
		return currentTextureArray;
	}

	/// <summary>
	/// Returns an empty label for any key other than the four arrows.
	/// </summary>
	private string GetChallengeKeySound(KeyCode letter)
	{
		string currentSoundLabel = string.Empty;
		
		switch(letter)
		{
		case KeyCode.UpArrow:
			currentSoundLabel = AudioLabels.ARROW_UP;
			break;
		case KeyCode.DownArrow:
			currentSoundLabel = AudioLabels.ARROW_DOWN;
			break;
		case KeyCode.RightArrow:
			currentSoundLabel = AudioLabels.ARROW_RIGHT;
			break;
		case KeyCode.LeftArrow:
			currentSoundLabel = AudioLabels.ARROW_LEFT;
			break;
		}
		
		return currentSoundLabel;
	}

	//Public methods for the controller

	public void CaptureKey(int key)
	{
		// Takes the index of the key just matched; index 0 to 3 launches that arrow's fly-off, and
		// the correct sound plays on every call.
		capturedKey = key;

		if(capturedKey == 0) 
		{
			animatedYArrow1 = true;
		}

		if(capturedKey == 1) 
		{
			animatedYArrow2 = true;
		}

		if(capturedKey == 2) 
		{
			animatedYArrow3 = true;
		}

		if(capturedKey == 3) 
		{
			animatedYArrow4 = true;
		}

		sound_controller.PlayOneShot(AudioLabels.ARROW_CORRECT);
	}

	/// <summary>
	/// Started by name, so the coroutine can also be stopped by name.
	/// </summary>
	public void ShowDecalCapture(DunkType dunkType)
	{
		StartCoroutine("WaitToShowEndDecal",dunkType);
	}


	/// <summary>
	/// Waits a delay picked by character and dunk type, then slides in the matching caption with a
	/// 0.5 s hold and plays its voice line and cheers. Example: girl with Awesome waits 1.9 s, boy
	/// with Awesome waits 1.5 s; types not listed wait 0 s.
	/// </summary>
	IEnumerator WaitToShowEndDecal(DunkType dunkType)
	{
		Debug.Log("DUNK: "+dunkType.ToString());
		float waitSeconds=0;
		if(MasterController.selectedCharacterType == CharacterType.girl)
		{
			switch(dunkType)
			{
			case DunkType.Great:
			case DunkType.World:
				waitSeconds=1.5f;
				break;
			case DunkType.Awesome:
				waitSeconds=1.9f;
				break;
			case DunkType.Average:
			case DunkType.Good:
				waitSeconds=1.8f;
				break;
			}
		}
		else
		{
			switch(dunkType)
			{
			case DunkType.Awesome:
			case DunkType.World:
				waitSeconds=1.5f;
				break;
			case DunkType.Average:
			case DunkType.Good:
			case DunkType.Great:
				waitSeconds=1.8f;
				break;
			}
		}
		
		yield return new WaitForSeconds(waitSeconds);
		
		// Indexed by the dunk type cast to int, so the caption textures must follow that enum's
		// order.
		currentStartImage = challengeCaptionEndTextures[(int)dunkType];
		announceHoldTime = 0.5f;
		announcingStart = true;
		announcingIn = true;
		announcingOut = false;
		sound_controller.PlayOneShot(GetDecalCaptureSound(dunkType));
		sound_controller.PlayOneShot(AudioLabels.DUNK_CHEERS);
	}

	/// <summary>
	/// Maps each dunk type to its voice line; any other value gives an empty label.
	/// </summary>
	string GetDecalCaptureSound(DunkType dunkType)
	{
		string soundlabel = string.Empty;
		switch(dunkType)
		{
			case DunkType.Average:
			soundlabel = AudioLabels.END_PRACTICE;
			break;
		case DunkType.Good:
			soundlabel = AudioLabels.END_OK;
			break;
		case DunkType.Great:
			soundlabel = AudioLabels.END_NICE;
			break;
		case DunkType.Awesome:
			soundlabel = AudioLabels.END_DIDIT;
			break;
		case DunkType.World:
			soundlabel = AudioLabels.END_AWESOME;
			break;
		}
		return soundlabel;
	}

	/// <summary>
	/// Freezes the failed challenge: copies the captured index and each arrow's failed texture,
	/// hides the live letters, and starts the arrows falling from the centre to just below the
	/// screen.
	/// </summary>
	public void KillChallengeStep()
	{

		deadArrowsTexture = new List<Texture2D>();
		deadCapturedKey = capturedKey;
		
		for(int i=0;i<arrowsCount;i++)
		{
			deadArrowsTexture.Add(arrowsTexture[i][1]);
		}
		// All falling arrows share one Y, set from the first texture's height so the row starts
		// centred.
		animatedY = centerPoint.y - deadArrowsTexture[0].height*0.5f;

		animatedTargetY = Screen.height+5f;
		deadChallengeStep = true;
		letter1Up = false;
		letter2Up = false;
		letter3Up = false;
		letter4Up = false;
		//sound stuff
		sound_controller.PlayOneShot(AudioLabels.ARROW_WRONG);
	}

	/// <summary>
	/// Only switches the game view back to the HUD; any falling arrows still finish, since OnGUI
	/// draws them outside the challenge branch.
	/// </summary>
	public void StopChallengeKey()
	{
		challengeUp = false;
	}


	/// <summary>
	/// levelToLoad 0 makes the next PLAY or NEXT LEVEL click load level 1.
	/// </summary>
	public void ResetLevelStats()
	{
		levelToLoad =0;
		currentScore="0";
	}


	//DECALS

	public void GUIAnnounceStart() {

		// Short hold for the start sequence; the other decals set longer ones.
		announceHoldTime = 0.2f;

		// Shows the image at announceCounter, so a chain started mid-sequence continues from
		// there.
		currentStartImage = announceStartImages[announceCounter];

		// Starts fully off the left edge, so Update slides it in from outside the view.
		announceAnchor_x = -currentStartImage.width;
		StartCoroutine("WaitForAnnounceNext");
		announcingStart = true;
		announcingIn = true;
		announcingOut = false;
	}

	/// <summary>
	/// Each image gets its announceWait time, then the next one starts; after the last the counter
	/// goes back to 0. With four images the whole chain takes 0.7 + 0.7 + 0.7 + 0.8 = 2.9 s.
	/// </summary>
	IEnumerator WaitForAnnounceNext()
	{
		yield return new WaitForSeconds(announceWait[announceCounter]);
		// Hides the current image before the next call sets the flag again for the following one.
		announcingStart = false;
		announceCounter ++;
		if(announceCounter < announceStartImages.Length)
		{
			GUIAnnounceStart();
		}
		else
		{
			announceCounter = 0;
		}
	}

	/// <summary>
	/// Started by Update when the slide-in reaches the centre; announceHoldTime decides how long
	/// the decal rests there.
	/// </summary>
	IEnumerator WaitToAnnounceOut()
	{
		yield return new WaitForSeconds(announceHoldTime);
		announcingOut = true;
	}

	/// <summary>
	/// Indexed by the decal type cast to int; keeps the decal centred for 1 s before it slides out.
	/// </summary>
	public void GUIAnnounceCareful(AnnonceDecalType type)
	{
		currentStartImage = decalCareful [(int)type];
		announceHoldTime = 1f;
		announcingStart = true;
		announcingIn = true;
		announcingOut = false;
	}

	
	//ROBOT
	public void GUIShowRobotText(int whichText)
	{
		
		// 0, 1 and 2 pick a mood set; any other value keeps the special texture. The text is
		// placed at the screen bottom edge and starts rising after 2 s.
		Texture2D[] currTextArray = null;
		curr_robot_text = init_robot_special_texture;
		
		switch(whichText) 
		{
		case 0:
			currTextArray = init_robot_menance_textures;
			break;
		case 1:
			currTextArray = init_robot_confident_textures;
			break;
		case 2:
			currTextArray = init_robot_angry_textures;
			break;
		}
		
		if(currTextArray!=null) {
			
			// Random.Range over ints excludes its upper bound, so this yields 0 or 1 and only the
			// first two textures of each set are ever used.
			int robotRandomText = UnityEngine.Random.Range(0,2);
			
			curr_robot_text = currTextArray[robotRandomText];
		}
		anchorRobotText_Y = Screen.height;
		
		StartCoroutine("WaitToShowRobotText");
	}
	
	/// <summary>
	/// Turns drawing on and starts the rise; Update then starts WaitToFadeRobotTextOut when the
	/// text is in place.
	/// </summary>
	IEnumerator WaitToShowRobotText()
	{
		yield return new WaitForSeconds(2f);
		robotTextUp = true;
		robotTextFadeIn = true;
	}
	
	/// <summary>
	/// Keeps the robot text up for 4 s before Update lowers it again.
	/// </summary>
	IEnumerator WaitToFadeRobotTextOut()
	{
		yield return new WaitForSeconds(4f);
		robotTextFadeOut = true;
	}
	/// <summary>
	/// Computes the layout once before any OnGUI pass, so methods such as SetChallengeKey that read
	/// centerPoint get real values even before the first draw.
	/// </summary>
	private void Awake()
	{
		centerPoint = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		anchorPoint = new Vector2(centerPoint.x - guiResolution.x*0.5f, centerPoint.y - guiResolution.y*0.5f);
		
		command = GUICommand.none;
		state = GUIState.none;
	}


	//TEAM SELECT

	
	public void GUIPushAvailableTeams(TeamType[] _teams)
	{
		// Must run before the team select screen is drawn, since that screen reads teams and
		// teamNames without a check; names keep the order of the given teams, so teamListEntry
		// indexes both.
		teams = _teams;
		teamNames = new string[teams.Length]; 
		for(int i =0;i<teams.Length;i++)
		{
			TeamType team = teams[i];
			teamNames[i] = team.teamName;
		}
	}
	
	
	


	/// <summary>
	/// Stored as given; the HUD prints it without further formatting.
	/// </summary>
	public void GUISetScore(string score)
	{
		currentScore = score;
	}


	/// <summary>
	/// Sets up the won-level screen: the grand total starts at the score from before this level,
	/// the three badge totals start at "0", and the badge chain starts at step 0. Buttons stay
	/// hidden until the chain ends.
	/// </summary>
	public void GUIEndLevelWin()
	{
		challengeUp = false;

		showEndLevelButtons = false;
		showHighScoreLabel = false;

		// Score before this level; for example a total of 5000 with a level score of 1200 starts
		// the count at 3800.
		scoreDisplayInt = score_controller.currentTotalScore - score_controller.levelEndScore;
		
		if(scoreDisplayInt == 0)
		{
			scoreDisplay = "0";
		}
		else
		{
			scoreDisplay = score_controller.FormatScore(scoreDisplayInt);
		}

		coinPointValue = score_controller.levelCoinsValue.ToString();
		coinCount = score_controller.levelCoins.ToString();

		coinScoreDisplayInt = 0;
		coinScoreDisplay = "0";

		jumpPointValue = score_controller.jumpsLeftValue.ToString();
		jumpCount = score_controller.jumpsLeft.ToString();
		
		jumpScoreDisplayInt = 0;
		jumpScoreDisplay = "0";


		// Star count is 1-based, so one star picks entry 0.
		currentDunkStarTexture = endLevelDunkStars[score_controller.levelDunkClassStars-1];
		dunkScoreDisplay = "0";
		dunkScoreDisplayInt = 0;

		// Difficulty is 1-based; the badge for the next difficulty may replace this one at step 4.
		currentLevelTexture = endLevelDiffBadage[MasterController.Difficulty-1];

		// Step 0 runs the coin count-up; each step starts the next one, in order through step 4.
		StartCoroutine("WaitToNextBadage",0);


		state = GUIState.endLevelWin;
	}

	/// <summary>
	/// Shows the lost-level screen and drops any challenge view.
	/// </summary>
	public void GUIEndLevelLoose()
	{
		state = GUIState.endLevelLoose;
		challengeUp = false;
	}

	/// <summary>
	/// Order of the end-level sequence: 0 coins, 1 jumps, 2 dunk, 3 grand total, 4 difficulty
	/// badge. Each step waits 0.2 s first, and any other value ends the chain.
	/// </summary>
	IEnumerator WaitToNextBadage(int next)
	{
		yield return new WaitForSeconds(0.2f);

		switch(next)
		{
		case 0:
			GUIAnimateCoinScore();
			break;
		case 1:
			GUIAnimateJumpScore();
			break;
		case 2:
			GUIAnimateDunkScore();
			break;
		case 3:
			GUIAnimateTotalScore();
			break;
		case 4:
			GUINewDifficultyLevel();
			break;
		}
	}

	/// <summary>
	/// A zero coin total skips the count-up and moves straight to step 1, so its badge keeps "0".
	/// </summary>
	private void GUIAnimateCoinScore()
	{
		if(score_controller.levelCoinsValueTot > 0)
		{
			endLevelCoinScoreValues = new int[20];

			// Step size rounded from one twentieth of the total; 1234 / 20 = 61.7 rounds to 62,
			// giving 0, 62, ..., 1178, and the exact 1234 is set at the end.
			int scoreSteps = Mathf.RoundToInt(score_controller.levelCoinsValueTot/20f);

			for(int k=0;k<20;k++)
			{
				endLevelCoinScoreValues[k] = scoreSteps*k;
			}
			endLevelCoinScoreValueCount = 0;
			
			StartCoroutine("AnimateIntervalCoinScore");
		}
		else
		{
			StartCoroutine("WaitToNextBadage",1);
		}
	}

	/// <summary>
	/// Shows one value every 0.05 s and starts itself again until all 20 are shown, about 1 s in
	/// all.
	/// </summary>
	IEnumerator AnimateIntervalCoinScore()
	{
		yield return new WaitForSeconds(0.05f);
		coinScoreDisplayInt = endLevelCoinScoreValues[endLevelCoinScoreValueCount];
		coinScoreDisplay = score_controller.FormatScore(coinScoreDisplayInt);

		// Plays the tick on even indices only, so 10 ticks over the 20 steps.
		if(endLevelCoinScoreValueCount%2==0) sound_controller.PlayOneShot(AudioLabels.SCORE_COUNT);

		endLevelCoinScoreValueCount ++;

		if(endLevelCoinScoreValueCount < 20)
		{
			StartCoroutine("AnimateIntervalCoinScore");
		}
		else
		{
			// The last step value is 19 x step, which falls short of the total, so the exact total
			// is shown when the count ends.
			coinScoreDisplay = score_controller.FormatScore(score_controller.levelCoinsValueTot);
			StartCoroutine("WaitToNextBadage",1);
		}
	}

	/// <summary>
	/// Same count-up as the coins, for the jump bonus; a zero total jumps to step 2.
	/// </summary>
	private void GUIAnimateJumpScore()
	{
		if(score_controller.jumpsLeftValueTot > 0)
		{
			endLevelJumpScoreValues = new int[20];
			
			int scoreSteps = Mathf.RoundToInt(score_controller.jumpsLeftValueTot/20f);
			
			for(int k=0;k<20;k++)
			{
				endLevelJumpScoreValues[k] = scoreSteps*k;
			}
			endLevelJumpScoreValueCount = 0;
			
			StartCoroutine("AnimateIntervalJumpScore");
		}
		else
		{
			StartCoroutine("WaitToNextBadage",2);
		}
	}

	IEnumerator AnimateIntervalJumpScore()
	{
		yield return new WaitForSeconds(0.05f);
		jumpScoreDisplayInt = endLevelJumpScoreValues[endLevelJumpScoreValueCount];
		jumpScoreDisplay = score_controller.FormatScore(jumpScoreDisplayInt);

		if(endLevelJumpScoreValueCount%2==0) sound_controller.PlayOneShot(AudioLabels.SCORE_COUNT);
		
		endLevelJumpScoreValueCount ++;
		
		if(endLevelJumpScoreValueCount < 20)
		{
			StartCoroutine("AnimateIntervalJumpScore");
		}
		else
		{
			jumpScoreDisplay = score_controller.FormatScore(score_controller.jumpsLeftValueTot);
			StartCoroutine("WaitToNextBadage",2);
		}
	}

	/// <summary>
	/// Unlike the coin and jump badges it has no zero check, so it always counts up, with all
	/// values 0 when the total is 0.
	/// </summary>
	private void GUIAnimateDunkScore()
	{

			endLevelDunkScoreValues = new int[20];
			
			int scoreSteps = Mathf.RoundToInt(score_controller.levelDunkClassValueTot/20f);
			
			for(int k=0;k<20;k++)
			{
				endLevelDunkScoreValues[k] = scoreSteps*k;
			}
			endLevelDunkScoreValueCount = 0;
			
			StartCoroutine("AnimateIntervalDunkScore");

	}

	IEnumerator AnimateIntervalDunkScore()
	{
		yield return new WaitForSeconds(0.05f);
		dunkScoreDisplayInt = endLevelDunkScoreValues[endLevelDunkScoreValueCount];
		dunkScoreDisplay = score_controller.FormatScore(dunkScoreDisplayInt);

		if(endLevelDunkScoreValueCount%2==0) sound_controller.PlayOneShot(AudioLabels.SCORE_COUNT);
		
		endLevelDunkScoreValueCount ++;
		
		if(endLevelDunkScoreValueCount < 20)
		{
			StartCoroutine("AnimateIntervalDunkScore");
		}
		else
		{
			dunkScoreDisplay = score_controller.FormatScore(score_controller.levelDunkClassValueTot);
			StartCoroutine("WaitToNextBadage",3);
		}
	}

	/// <summary>
	/// Counts the level score up on top of the score from before the level.
	/// </summary>
	private void GUIAnimateTotalScore()
	{
		endLevelScoreValues = new int[20];
		
		int scoreSteps = Mathf.RoundToInt(score_controller.levelEndScore/20f);
		
		for(int k=0;k<20;k++)
		{
			endLevelScoreValues[k] = scoreSteps*k;
		}
		endLevelScoreValueCount = 0;
		
		StartCoroutine("AnimateIntervalTotalScore");
	}

	/// <summary>
	/// Same 20-step, 0.05 s count-up; at the end it either shows the high score label or moves on
	/// to step 4.
	/// </summary>
	IEnumerator AnimateIntervalTotalScore()
	{
		yield return new WaitForSeconds(0.05f);
		// Earlier total plus step value; with 3800 before the level and a step of 60, step 5 shows
		// 4100.
		scoreDisplayInt = score_controller.currentTotalScore - score_controller.levelEndScore + endLevelScoreValues[endLevelScoreValueCount];
		scoreDisplay = score_controller.FormatScore(scoreDisplayInt);

		if(endLevelScoreValueCount%2==0) sound_controller.PlayOneShot(AudioLabels.SCORE_COUNT);
		
		endLevelScoreValueCount ++;
		
		if(endLevelScoreValueCount < 20)
		{
			StartCoroutine("AnimateIntervalTotalScore");
		}
		else
		{
			// The final value is the exact total, not the last step.
			scoreDisplay = score_controller.FormatScore(score_controller.currentTotalScore);

			if(score_controller.newHighScore)
			{
				StartCoroutine("AnimateHighScore");
			}
			else
			{
				StartCoroutine("WaitToNextBadage",4);
			}
		}
	}

	/// <summary>
	/// Shows the new-high-score caption and plays its sound, then waits 1 s before step 4.
	/// </summary>
	IEnumerator AnimateHighScore()
	{
		showHighScoreLabel = true;
		sound_controller.PlayOneShot(AudioLabels.NEW_HIGH_SCORE);
		yield return new WaitForSeconds(1f);
		StartCoroutine("WaitToNextBadage",4);
	}

	/// <summary>
	/// The difficulty badge is only raised after the last scene of the set and only below the
	/// top difficulty, because endLevelDiffBadage is indexed by Difficulty and must hold one more
	/// entry than the current level.
	/// </summary>
	private void GUINewDifficultyLevel()
	{
		// Difficulty is 1-based, so endLevelDiffBadage[Difficulty] is the next level's badge: at
		// Difficulty 2 entry 1 showed first and entry 2 replaces it here.
		if(MasterController.levelCount == SceneNameMap.sceneCount && MasterController.Difficulty < MasterController.TopDifficultyLevel)
		{
			currentLevelTexture = endLevelDiffBadage[MasterController.Difficulty];
			sound_controller.PlayOneShot(AudioLabels.LEVEL_UP);
		}

		StartCoroutine("WaitToShowNavButtons");
	}


	/// <summary>
	/// The nav buttons appear 1 s after the last step, so a click cannot cut the sequence short.
	/// </summary>
	IEnumerator WaitToShowNavButtons()
	{
		yield return new WaitForSeconds(1f);
		showEndLevelButtons = true;
	}

	/// <summary>
	/// Chooses the caption and formats the final score once; zero is shown as a plain "0".
	/// </summary>
	public void GUIEndGame()
	{
		if(score_controller.newHighScore)
		{
			currentEndGameScoreLabel = endGameLabelHighScore;
		}
		else
		{
			currentEndGameScoreLabel = endGameLabelScore;
		}
		
		if(score_controller.currentTotalScore == 0)
		{
			endScoreDisplay = "0";
		}
		else
		{
			endScoreDisplay = score_controller.FormatScore(score_controller.currentTotalScore);
		}
		state = GUIState.endGame;
	}


	//AA POINS
	public void GUIAAPointsGranted(float _finalAAPoints)
	{
		// The flag stays until the end-game main menu button clears it.
		finalAAPoints = _finalAAPoints;
		aaPointsGranted = true;
	}

///
///ONGUI
///
	private void OnGUI()
	{

		// Recomputed on every pass so the layout follows resizes or fullscreen changes.
		centerPoint.x = Screen.width * 0.5f;
		centerPoint.y = Screen.height * 0.5f;
		anchorPoint.x = centerPoint.x - guiResolution.x*0.5f;
		anchorPoint.y = centerPoint.y - guiResolution.y*0.5f;

		//Keep the surface elements and only change when a new surface is required.
		if(blackUp)
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, blackStyle);
		
		//Keep the surface elements for loading between the two loading screens
		if(blackTranspUp)
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, blackTransparentStyle);

		// Each screen sets its backdrop flags and background texture during this pass, but the
		// backdrop boxes above were drawn with the previous values, so backdrop changes show up on
		// the next pass.
		switch(state)
		{
		default:
			break;
		case GUIState.mainMenu:

			// The main menu clears the see-through overlay, which an alert or pause screen may
			// have left on.
			blackUp = true;
			blackTranspUp = false;

			//Background texture
			blackStyle.normal.background = guiBGTextures[0];
			// 800 x 400
			GUI.Box(new Rect(anchorPoint.x, anchorPoint.y, guiResolution.x, guiResolution.y), guiTextures[0], genericStyle);
				
			if(mainMenuShowHighScore)
			{
				// The high score line uses fixed screen coordinates, not the anchor; each text is
				// drawn twice, the shadow style first with a 1 px offset, then the main style on
				// top.
				GUI.Box (new Rect(231,22,116,27),"HIGH SCORE:",mainMenuHighScoreLabelBGStyle);
				GUI.Box (new Rect(230,21,116,27),"HIGH SCORE:",mainMenuHighScoreLabelStyle);
				
				GUI.Box (new Rect(347,23,108,27),mainMenuHighScoreDisplay,mainMenuHighScoreBGStyle);
				GUI.Box (new Rect(346,22,108,27),mainMenuHighScoreDisplay,mainMenuHighScoreNumberStyle);
			}
			// 123 x 110
			//857 - 1041 - 1206
			if(GUI.Button(new Rect(anchorPoint.x+24,anchorPoint.y+330,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),"HOW TO PLAY",buttonThinStyle))
			{
				// Menu moves only change state here; nothing is sent through command.
				state = GUIState.howToPlay;
				PlayButtonSound();
			}
			
			// 330 x 153
			if(GUI.Button(new Rect(anchorPoint.x+207,anchorPoint.y+325,buttonBigStyle.fixedWidth,buttonBigStyle.fixedHeight),"PLAY NOW",buttonBigStyle))
			{
				state = GUIState.characterSelectMenu;
				PlayButtonSound();
			}
			
			// 123 x 110
			if(GUI.Button(new Rect(anchorPoint.x+443,anchorPoint.y+330,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),"SETTINGS",buttonThinStyle))
			{
				// Remembers the main menu so the reset alert's exit goes back correctly.
				prevstate_level1 = state;
				state = GUIState.mainmenusettings;
				PlayButtonSound();
			}

			break;

		case GUIState.howToPlay:

			blackUp = true;
			
			//Background texture
			blackStyle.normal.background = guiBGTextures[1];
			// 800 x 400
			GUI.Box(new Rect(anchorPoint.x, anchorPoint.y, guiResolution.x, guiResolution.y), guiTextures[1], genericStyle);

			// 123 x 110
			//857 - 1041 - 1206
			if(GUI.Button(new Rect(anchorPoint.x+24,anchorPoint.y+330,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),"MAIN MENU",buttonThinStyle))
			{
				state = GUIState.mainMenu;
				PlayButtonSound();
			}
			
			// 123 x 110
			if(GUI.Button(new Rect(anchorPoint.x+443,anchorPoint.y+330,buttonThinAuxStyle.fixedWidth,buttonThinAuxStyle.fixedHeight),"PLAY NOW",buttonThinAuxStyle))
			{
				state = GUIState.characterSelectMenu;
				PlayButtonSound();
			}

			break;

		case GUIState.characterSelectMenu:

			blackUp = true;
			
			//Background texture
			blackStyle.normal.background = guiBGTextures[2];
			// 800 x 400
			GUI.Box(new Rect(anchorPoint.x, anchorPoint.y, guiResolution.x, guiResolution.y), guiTextures[2], genericStyle);

			// Picking a character sends a command and moves to team select in the same click.
			if(GUI.Button(new Rect(anchorPoint.x+147,anchorPoint.y+120,buttonGirlStyle.fixedWidth,buttonGirlStyle.fixedHeight),string.Empty,buttonGirlStyle))
			{
				command = GUICommand.choosegirl;
				state = GUIState.teamselect;
				PlayButtonSound();
			}

			if(GUI.Button(new Rect(anchorPoint.x+321,anchorPoint.y+120,buttonBoyStyle.fixedWidth,buttonBoyStyle.fixedHeight),string.Empty,buttonBoyStyle))
			{
				command = GUICommand.chooseboy;
				state = GUIState.teamselect;
				PlayButtonSound();
			}

			if(GUI.Button(new Rect(centerPoint.x-buttonThinStyle.fixedWidth*0.5f,anchorPoint.y+322,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),"MAIN MENU",buttonThinStyle))
			{
				state = GUIState.mainMenu;
				PlayButtonSound();
			}

			break;

		case GUIState.teamselect:

			blackUp = true;

			//Background texture
			blackStyle.normal.background = guiBGTextures[3];
			// 800 x 400
			GUI.Box(new Rect(anchorPoint.x, anchorPoint.y, guiResolution.x, guiResolution.y), guiTextures[3], genericStyle);

			// 134 x 125
			GUI.Box(new Rect(anchorPoint.x+300,anchorPoint.y+105,30,212), selectSliderBG, genericStyle);

			// show the color list for the different teams with the selected team at centre

			GUI.skin.verticalScrollbarThumb.normal.background = selectSliderThumb;
			// These lines write to the shared GUI.skin, so the slider look stays in effect for
			// every later use of the default vertical scrollbar.
			GUI.skin.verticalScrollbarThumb.fixedWidth = selectSliderThumb.width;
			GUI.skin.verticalScrollbar.fixedWidth = selectSliderThumb.width;
			GUI.skin.verticalScrollbar.normal.background = selectSliderTransp;

			// Content height is 53 px per team; six teams give 318 px inside a 212 px view, so the
			// list scrolls.
			teamScrollPosition = GUI.BeginScrollView(new Rect(anchorPoint.x+30,anchorPoint.y+105,299,212), teamScrollPosition, new Rect(0,0,254,53*teamNames.Length));
			// One-column grid; the returned index is stored straight into teamListEntry, which
			// also picks the logo drawn beside the list.
			teamListEntry = GUI.SelectionGrid(new Rect(0,0, 254, 53*teamNames.Length), teamListEntry, teamNames, 1, teamsListStyle);
			GUI.EndScrollView();


			// 307 x 191
			GUI.Box(new Rect(anchorPoint.x+330,anchorPoint.y+100,teams[teamListEntry].guiLogo.width,teams[teamListEntry].guiLogo.height), teams[teamListEntry].guiLogo, genericStyle);

			// buttons


			// 123 x 110
			if(GUI.Button(new Rect(anchorPoint.x+24,anchorPoint.y+330,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),"CHANGE HERO",buttonThinStyle))
			{
				state = GUIState.characterSelectMenu;
				PlayButtonSound();
			}
			
			// 123 x 110
			if(GUI.Button(new Rect(anchorPoint.x+443,anchorPoint.y+330,buttonThinAuxStyle.fixedWidth,buttonThinAuxStyle.fixedHeight),"PLAY",buttonThinAuxStyle))
			{
				//Load next level
				levelToLoad ++;
				// Wraps the level between 1 and sceneCount; after ResetLevelStats levelToLoad is
				// 0, so the first PLAY loads level 1. State stays the same and only teamselected
				// is sent.
				if(levelToLoad > SceneNameMap.sceneCount)
				{
					levelToLoad = 1;
				}
				command = GUICommand.teamselected;
				PlayButtonSound();
			}
			break;

		case GUIState.loadingLevel:

			blackUp = true;

			//Background texture
			blackStyle.normal.background = guiBGTextures[4];
			
			//Image in the middle of the screen
			GUI.Box(new Rect(anchorPoint.x, anchorPoint.y, guiResolution.x, guiResolution.y), guiTextureHint, genericStyle);
			
			//Loadingbar
			int loadingBarCount = Mathf.FloorToInt(percentLoadedLevel/100*(loadingBarStates.Length-1));

			// Frame index is floor(percent / 100 x (frames - 1)); with 11 frames 45 percent picks
			// frame 4 and 100 percent picks frame 10.
			Texture2D barTemp = loadingBarStates[loadingBarCount];
			GUI.Box(new Rect(centerPoint.x-(barTemp.width*0.5f), anchorPoint.y+321, barTemp.width, barTemp.height), loadingBarStates[loadingBarCount], genericStyle);
			break;

		case GUIState.errorloadinglevel:

			blackUp = true;
			//Background texture
			blackStyle.normal.background = guiBGTextures[5];
			
			//Image in the middle of the screen
			//TryAgain: 740 x 170)
			GUI.Box(new Rect(anchorPoint.x, anchorPoint.y, guiResolution.x, guiResolution.y), guiTextures[5], genericStyle);

			if(GUI.Button(new Rect(centerPoint.x-buttonBigStyle.fixedWidth*0.5f,anchorPoint.y+180,buttonBigStyle.fixedWidth,buttonBigStyle.fixedHeight),"TRY AGAIN",buttonBigStyle))
			{
				command = GUICommand.loadLevel;
				PlayButtonSound();
			}
			
			//330 x 80)
			if(GUI.Button(new Rect(centerPoint.x-buttonBigStyle.fixedWidth*0.5f,anchorPoint.y+250,buttonBigStyle.fixedWidth,buttonBigStyle.fixedHeight),"MAIN MENU",buttonBigStyle))
			{
				command = GUICommand.mainmenu;
				PlayButtonSound();
			}
			break;
		// The animatic shows game scenes behind it, so the opaque backdrop is turned off.
		case GUIState.animatic:

			blackUp = false;

			//Robot Announcemente
			if(robotTextUp)
			{
				//Image in the middle of the screen
				GUI.Box(new Rect(centerPoint.x-curr_robot_text.width*0.5f,anchorRobotText_Y,curr_robot_text.width, curr_robot_text.height), curr_robot_text, genericStyle);
			}

			// The decal X comes from Update; the Y sits 90 px above the screen centre.
			if(announcingStart)
			{
				GUI.Box(new Rect(announceAnchor_x,Screen.height*0.5f-90f,currentStartImage.width, currentStartImage.height), currentStartImage, genericStyle);
			}

			break;
		case GUIState.inGame:

			// Both backdrops are dropped on entering play and the background texture is cleared,
			// so the game scene shows.
			if(blackTranspUp)
			{
				blackTranspUp = false;
			}

			if(blackUp)
			{
				blackUp = false;
				blackStyle.normal.background = null;
			}

			if(announcingStart)
			{
				GUI.Box(new Rect(announceAnchor_x,Screen.height*0.5f-90f,currentStartImage.width, currentStartImage.height), currentStartImage, genericStyle);
			}

			// Only one of the two views is drawn: the HUD with pause button when no challenge is
			// up, or the challenge arrows.
			if(!challengeUp) // Only In
			{
				if(GUI.Button(new Rect(Screen.width-pauseButtonStyle.fixedWidth-30,Screen.height-pauseButtonStyle.fixedHeight-30,pauseButtonStyle.fixedWidth,pauseButtonStyle.fixedHeight),string.Empty,pauseButtonStyle))
				{
					command = GUICommand.pausegame;
					PlayButtonSound();
				}
				

				//SCORE
				GUI.Box(new Rect(15,25,inGameLabelScore.width,inGameLabelScore.height), inGameLabelScore, genericStyle);

				// Each HUD text is drawn twice: the shadow style 1 px off, then the main style.
				GUI.Box (new Rect(15+inGameLabelScore.width+6,23,70,12),currentScore,inGameTextBGStyleLeft);
				GUI.Box (new Rect(15+inGameLabelScore.width+5,22,70,12),currentScore,inGameTextStyleLeft);

				//SKILL
				GUI.Box(new Rect(Screen.width-120,25,inGameLabelSkill.width,inGameLabelSkill.height), inGameLabelSkill, genericStyle);
				
				GUI.Box (new Rect((Screen.width-120)+inGameLabelSkill.width+6,23,50,12),MasterController.Difficulty+"/"+MasterController.TopDifficultyLevel,inGameTextBGStyleLeft);
				GUI.Box (new Rect((Screen.width-120)+inGameLabelSkill.width+5,22,50,12),MasterController.Difficulty+"/"+MasterController.TopDifficultyLevel,inGameTextStyleLeft);
				
				// levelCount is 1-based, so level 1 shows entry 0 of the skill bar.
				Texture2D skillBar = inGameSkillBar[MasterController.levelCount-1];

				GUI.Box(new Rect(Screen.width-120,28+inGameLabelSkill.height,skillBar.width, skillBar.height), skillBar, genericStyle);


				//COINS
				GUI.Box(new Rect(Screen.width-inGameLabelCoins.width,56,inGameLabelCoins.width,inGameLabelCoins.height), inGameLabelCoins, genericStyle);
				
				GUI.Box (new Rect(Screen.width-100-1,79,60,15),levelTotCoins.ToString(),inGameTextALTBGStyle);
				GUI.Box (new Rect(Screen.width-100-2,80,60,15),levelTotCoins.ToString(),inGameTextALTStyle);
				
				// Coin icon frame 1 shows during the 0.2 s highlight after a coin arrives.
				Texture2D inGameIconCoinTemp = inGameIconCoin[0];
				if(addingCoins)
				{
					inGameIconCoinTemp = inGameIconCoin[1];
				}
				
				GUI.Box(new Rect(Screen.width-inGameLabelCoins.width-inGameIconCoinTemp.width*0.5f+10,48,inGameIconCoinTemp.width,inGameIconCoinTemp.height), inGameIconCoinTemp, genericStyle);
				
				//HEALTH
				GUI.Box(new Rect(0,56,inGameLabelHealth.width,inGameLabelHealth.height), inGameLabelHealth, genericStyle);
				
				GUI.Box (new Rect(30,79,60,15),MasterController.Lives.ToString(),inGameTextALTBGStyle);
				GUI.Box (new Rect(30-1,80,60,15),MasterController.Lives.ToString(),inGameTextALTStyle);
				
				// Frame 0 by default, frame 2 below three lives, and frame 1 during a life
				// highlight, which takes priority over both.
				Texture2D inGameIconHealthTemp = inGameIconHealth[0];
				if(MasterController.Lives < 3)
				{
					inGameIconHealthTemp = inGameIconHealth[2];
				}
				if(addingLife)
				{
					inGameIconHealthTemp = inGameIconHealth[1];
				}
				
				GUI.Box(new Rect(inGameLabelHealth.width-inGameIconHealthTemp.width*0.5f-10,48,inGameIconHealthTemp.width,inGameIconHealthTemp.height), inGameIconHealthTemp, genericStyle);
				
				//PROGRESS
				float tempMainBar = totalBarSize*currMainCharProgress;
				
				// The goal icon's X comes from the second fraction, scaled the same way as the
				// main bar.
				float tempMinionBar = totalBarSize*currMinionProgress;
				
				GUI.Box(new Rect(Screen.width*0.5f-inGameLabelProgress.width*0.5f,7,inGameLabelProgress.width,inGameLabelProgress.height), inGameLabelProgress, genericStyle);
				
				// Zero jumps draws no bar; count n draws frame n - 1.
				if(levelBarJumpCount>0)
				{
					Texture2D barTex = inGameJumpBar[levelBarJumpCount-1];
					GUI.Box(new Rect(Screen.width*0.5f-barTex.width*0.5f+2,53,barTex.width, barTex.height), barTex, genericStyle);
				}
				

				// With jumps stored the icon rests on frame 1 and flashes frame 0; with none it
				// rests on 0 and flashes 1.
				Texture2D inGameIconJumpTemp = null;
				
				if(levelBarJumpCount>0)
				{
					inGameIconJumpTemp = inGameIconJump[1];
					if(addingJumpBar) inGameIconJumpTemp = inGameIconJump[0];
				}
				else
				{
					inGameIconJumpTemp = inGameIconJump[0];
					if(addingJumpBar) inGameIconJumpTemp = inGameIconJump[1];
				}
				
				//618-525
				GUI.Box(new Rect(Screen.width*0.5f-inGameIconJumpTemp.width*0.5f,24,inGameIconJumpTemp.width,inGameIconJumpTemp.height), inGameIconJumpTemp, genericStyle);
				
				
				// The bar starts 70 px left of the centre and is 215 px at progress 1.
				GUI.Box(new Rect(Screen.width*0.5f-70,23,tempMainBar,11), string.Empty, inGameProgressBar);
				
				// The goal icon is centred on the minion's point on the bar, 5 px further right
				// than the ball's.
				GUI.Box(new Rect(Screen.width*0.5f-70+5+tempMinionBar-inGameIconGoal.width*0.5f,13,inGameIconGoal.width, inGameIconGoal.height), inGameIconGoal, genericStyle);//584
				
				GUI.Box(new Rect(Screen.width*0.5f-70+tempMainBar-inGameIconBall.width*0.5f,15,inGameIconBall.width, inGameIconBall.height), inGameIconBall, genericStyle);
			}
			else
			{
				// Arrows are laid out in a row by count; for count 4, arrow i sits at anchor x + i
				// x width. An arrow at index i counts as captured once capturedKey > i - 1; it
				// then takes texture 2 and the flying Y from Update.
				switch(arrowsCount)
				{							
				case 1:
					//582-585-587//519
					if(letter1Up)
					{
						Texture2D currTex1 = arrowsTexture[0][0];
						
						float anchorArrow1_Y1 = centerPoint.y - currTex1.height*0.5f;
						
						// With a single arrow capture means index 0 only.
						if(capturedKey==0)
						{
							currTex1 = arrowsTexture[0][2];
							anchorArrow1_Y1 = animatedYArrow1Val;
						}
						GUI.Box(new Rect(centerPoint.x-currTex1.width*0.5f,anchorArrow1_Y1, currTex1.width, currTex1.height), currTex1, genericStyleCentered);
					}

					break;
				case 2:
					//388-440//519

					if(letter1Up)
					{
						Texture2D currTex1 = arrowsTexture[0][0];
						
						float anchorArrow1_Y1 = centerPoint.y - currTex1.height*0.5f;
						
						// Any captured index, starting at 0, means the first arrow has been taken.
						if(capturedKey > -1)
						{
							currTex1 = arrowsTexture[0][2];
							anchorArrow1_Y1 = animatedYArrow1Val;
						}
						GUI.Box(new Rect(anchorPoint.x+currTex1.width,anchorArrow1_Y1, currTex1.width, currTex1.height), currTex1, genericStyleCentered);
					}

					if(letter2Up)
					{
						Texture2D currTex2 = arrowsTexture[1][0];
						
						float anchorArrow2_Y2 = centerPoint.y - currTex2.height*0.5f;
						
						if(capturedKey > 0)
						{
							currTex2 = arrowsTexture[1][2];
							anchorArrow2_Y2 = animatedYArrow2Val;
						}
						GUI.Box(new Rect(anchorPoint.x+currTex2.width*2,anchorArrow2_Y2, currTex2.width, currTex2.height), currTex2, genericStyleCentered);
					}
					
					break;
				case 3:

					if(letter1Up)
					{
						Texture2D currTex1 = arrowsTexture[0][0];
						
						float anchorArrow1_Y1 = centerPoint.y - currTex1.height*0.5f;
						
						if(capturedKey > -1)
						{
							currTex1 = arrowsTexture[0][2];
							anchorArrow1_Y1 = animatedYArrow1Val;
						}
						GUI.Box(new Rect(anchorPoint.x+currTex1.width*0.5f,anchorArrow1_Y1, currTex1.width, currTex1.height), currTex1, genericStyleCentered);
					}
					
					if(letter2Up)
					{
						Texture2D currTex2 = arrowsTexture[1][0];
						
						float anchorArrow2_Y2 = centerPoint.y - currTex2.height*0.5f;
						
						if(capturedKey > 0)
						{
							currTex2 = arrowsTexture[1][2];
							anchorArrow2_Y2 = animatedYArrow2Val;
						}
						GUI.Box(new Rect(anchorPoint.x+currTex2.width*1.5f,anchorArrow2_Y2, currTex2.width, currTex2.height), currTex2, genericStyleCentered);
					}
					
					if(letter3Up)
					{
						Texture2D currTex3 = arrowsTexture[2][0];
						
						float anchorArrow3_Y3 = centerPoint.y - currTex3.height*0.5f;
						
						if(capturedKey > 1)
						{
							currTex3 = arrowsTexture[2][2];
							anchorArrow3_Y3 = animatedYArrow3Val;
						}
						GUI.Box(new Rect(anchorPoint.x+currTex3.width*2.5f,anchorArrow3_Y3, currTex3.width, currTex3.height), currTex3, genericStyleCentered);
					}
					
					break;
				case 4:
					//686-630-735

					if(letter1Up)
					{
						Texture2D currTex1 = arrowsTexture[0][0];
						
						float anchorArrow1_Y1 = centerPoint.y - currTex1.height*0.5f;
						
						if(capturedKey > -1)
						{
							currTex1 = arrowsTexture[0][2];
							anchorArrow1_Y1 = animatedYArrow1Val;
						}
						GUI.Box(new Rect(anchorPoint.x, anchorArrow1_Y1, currTex1.width, currTex1.height), currTex1, genericStyleCentered);
					}
					
					if(letter2Up)
					{
						Texture2D currTex2 = arrowsTexture[1][0];
						
						float anchorArrow2_Y2 = centerPoint.y - currTex2.height*0.5f;
						
						if(capturedKey > 0)
						{
							currTex2 = arrowsTexture[1][2];
							anchorArrow2_Y2 = animatedYArrow2Val;
						}
						GUI.Box(new Rect(anchorPoint.x+currTex2.width,anchorArrow2_Y2, currTex2.width, currTex2.height), currTex2, genericStyleCentered);
					}
					
					if(letter3Up)
					{
						Texture2D currTex3 = arrowsTexture[2][0];
						
						float anchorArrow3_Y3 = centerPoint.y - currTex3.height*0.5f;
						
						if(capturedKey > 1)
						{
							currTex3 = arrowsTexture[2][2];
							anchorArrow3_Y3 = animatedYArrow3Val;
						}
						GUI.Box(new Rect(anchorPoint.x+currTex3.width*2,anchorArrow3_Y3, currTex3.width, currTex3.height), currTex3, genericStyleCentered);
					}
					
					if(letter4Up )
					{
						Texture2D currTex4 = arrowsTexture[3][0];
						
						float anchorArrow4_Y4 = centerPoint.y - currTex4.height*0.5f;
						
						if(capturedKey > 2)
						{
							currTex4 = arrowsTexture[3][2];
							anchorArrow4_Y4 = animatedYArrow4Val;
						}
						GUI.Box(new Rect(anchorPoint.x+currTex4.width*3,anchorArrow4_Y4, currTex4.width, currTex4.height), currTex4, genericStyleCentered);
					}
					break;
				}

			}

			//DEAD LETTER
			if(deadChallengeStep)
			{
				// Only arrows past deadCapturedKey fall; with four arrows and deadCapturedKey 1,
				// arrows 2 and 3 fall. A single arrow always falls.
				switch(deadArrowsTexture.Count)
				{							
				case 1:
					//582-585-587//519
					GUI.Box(new Rect(centerPoint.x-deadArrowsTexture[0].width*0.5f,animatedY, deadArrowsTexture[0].width, deadArrowsTexture[0].height), deadArrowsTexture[0], genericStyleCentered);

					break;
				case 2:
					//388-440//519
					if(deadCapturedKey<0)
					{
						GUI.Box(new Rect(anchorPoint.x+deadArrowsTexture[0].width,animatedY, deadArrowsTexture[0].width, deadArrowsTexture[0].height), deadArrowsTexture[0], genericStyleCentered);
					}
					
					if(deadCapturedKey<1)
					{
						GUI.Box(new Rect(anchorPoint.x+deadArrowsTexture[1].width*2, animatedY, deadArrowsTexture[1].width, deadArrowsTexture[1].height), deadArrowsTexture[1], genericStyleCentered);
					}
					
					break;
				case 3:
					
					if(deadCapturedKey<0)
					{
						GUI.Box(new Rect(anchorPoint.x+deadArrowsTexture[0].width*0.5f, animatedY, deadArrowsTexture[0].width, deadArrowsTexture[0].height), deadArrowsTexture[0], genericStyleCentered);
					}
					
					if(deadCapturedKey<1)
					{
						GUI.Box(new Rect(anchorPoint.x+deadArrowsTexture[1].width*1.5f, animatedY, deadArrowsTexture[1].width, deadArrowsTexture[1].height), deadArrowsTexture[1], genericStyleCentered);
					}
					
					if(deadCapturedKey<2)
					{
						GUI.Box(new Rect(anchorPoint.x+deadArrowsTexture[2].width*2.5f, animatedY, deadArrowsTexture[2].width, deadArrowsTexture[2].height), deadArrowsTexture[2], genericStyleCentered);
					}
					
					break;
				case 4:
					//686-630-735
					
					if(deadCapturedKey<0)
					{
						GUI.Box(new Rect(anchorPoint.x, animatedY, deadArrowsTexture[0].width, deadArrowsTexture[0].height), deadArrowsTexture[0], genericStyleCentered);
					}
					
					if(deadCapturedKey<1)
					{
						GUI.Box(new Rect(anchorPoint.x+deadArrowsTexture[1].width, animatedY, deadArrowsTexture[1].width, deadArrowsTexture[1].height), deadArrowsTexture[1], genericStyleCentered);
					}
					
					if(deadCapturedKey<2)
					{
						GUI.Box(new Rect(anchorPoint.x+deadArrowsTexture[2].width*2, animatedY, deadArrowsTexture[2].width, deadArrowsTexture[2].height), deadArrowsTexture[2], genericStyleCentered);
					}
					
					if(deadCapturedKey<3)
					{
						GUI.Box(new Rect(anchorPoint.x+deadArrowsTexture[3].width*3, animatedY, deadArrowsTexture[3].width, deadArrowsTexture[3].height), deadArrowsTexture[3], genericStyleCentered);
					}
					break;
				}
				
			}

			break;
		// Won-level screen: the badge texts come from the count-up coroutines, so this branch only
		// draws whatever values they hold now.
		case GUIState.endLevelWin:
			//Image in the middle of the screen
			//static

			blackUp = true;
			// Clears any see-through overlay left by the exit alert when BACK returns here.
			blackTranspUp = false;
			blackStyle.normal.background = guiBGTextures[6];
			GUI.Box(new Rect(anchorPoint.x, anchorPoint.y, guiResolution.x, guiResolution.y), guiTextures[6], genericStyle);

			//ENDLEVELBadages
			GUI.Box(new Rect(anchorPoint.x+88,anchorPoint.y+115,endLevelBadageCoin.width, endLevelBadageCoin.height), endLevelBadageCoin, genericStyle);
			// Count and per-item value, as "count x value"; the animated subtotal is drawn
			// beneath.
			GUI.Box(new Rect(anchorPoint.x+75,anchorPoint.y+186,90,20),coinCount+" x "+coinPointValue,enLevelCountScoreBGStyle);
			GUI.Box(new Rect(anchorPoint.x+74,anchorPoint.y+185,90,20),coinCount+" x "+coinPointValue,enLevelCountScoreStyle);
			GUI.Box(new Rect(anchorPoint.x+69,anchorPoint.y+206,100,30),coinScoreDisplay,enLevelPartiatScoreBGStyle);
			GUI.Box(new Rect(anchorPoint.x+68,anchorPoint.y+205,100,30),coinScoreDisplay,enLevelPartiatScoreStyle);

			GUI.Box(new Rect(anchorPoint.x+200,anchorPoint.y+115,endLevelBadageJump.width, endLevelBadageJump.height), endLevelBadageJump, genericStyle);
			GUI.Box(new Rect(anchorPoint.x+188,anchorPoint.y+186,90,20),jumpCount+" x "+jumpPointValue,enLevelCountScoreBGStyle);
			GUI.Box(new Rect(anchorPoint.x+187,anchorPoint.y+185,90,20),jumpCount+" x "+jumpPointValue,enLevelCountScoreStyle);
			GUI.Box(new Rect(anchorPoint.x+180,anchorPoint.y+206,100,30),jumpScoreDisplay,enLevelPartiatScoreBGStyle);
			GUI.Box(new Rect(anchorPoint.x+179,anchorPoint.y+205,100,30),jumpScoreDisplay,enLevelPartiatScoreStyle);

			GUI.Box(new Rect(anchorPoint.x+312,anchorPoint.y+115,endLevelBadageDunk.width, endLevelBadageDunk.height), endLevelBadageDunk, genericStyle);
			GUI.Box(new Rect(anchorPoint.x+300,anchorPoint.y+186,currentDunkStarTexture.width, currentDunkStarTexture.height), currentDunkStarTexture, genericStyle);
			GUI.Box(new Rect(anchorPoint.x+292,anchorPoint.y+206,100,30),dunkScoreDisplay,enLevelPartiatScoreBGStyle);
			GUI.Box(new Rect(anchorPoint.x+291,anchorPoint.y+205,100,30),dunkScoreDisplay,enLevelPartiatScoreStyle);

			//SKILL BADAGE
			GUI.Box(new Rect(anchorPoint.x+88,anchorPoint.y+250,currentLevelTexture.width, currentLevelTexture.height), currentLevelTexture, genericStyle);

			//CHARACTER
			Texture2D endLevelBadageCharacterTemp = endLevelBadageCharacter[(int)MasterController.selectedCharacterType];
			// Character badge is indexed by the selected character type cast to int.
			GUI.Box(new Rect(anchorPoint.x+415,anchorPoint.y+90,endLevelBadageCharacterTemp.width, endLevelBadageCharacterTemp.height), endLevelBadageCharacterTemp, genericStyle);

			//GRAND TOTAL
			Texture2D endLevelGrandTotalXTemp = endLevelTotalScoreLabel;
			// The caption changes only after the total count-up finishes on a new high score.
			if(showHighScoreLabel) endLevelGrandTotalXTemp = endLevelNewHighScoreLabel;

			GUI.Box(new Rect(anchorPoint.x+417,anchorPoint.y+262,endLevelGrandTotalXTemp.width, endLevelGrandTotalXTemp.height), endLevelGrandTotalXTemp, genericStyle);
			GUI.Box(new Rect(anchorPoint.x+377,anchorPoint.y+281,230,40),scoreDisplay,enLevelTotalScoreBGStyle);
			GUI.Box(new Rect(anchorPoint.x+376,anchorPoint.y+280,230,40),scoreDisplay,enLevelTotalScoreStyle);
			
			//Buttons
			if(showEndLevelButtons)
			{
				// Exit goes through a confirm screen instead of sending a command straight away.
				if(GUI.Button(new Rect(anchorPoint.x+24,anchorPoint.y+330,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),"EXIT GAME",buttonThinStyle))
				{
					state = GUIState.alertEndLevelWinExit;
					PlayButtonSound();
					
				}
				
				if(GUI.Button(new Rect(anchorPoint.x+207,anchorPoint.y+325,buttonBigStyle.fixedWidth,buttonBigStyle.fixedHeight),"NEXT LEVEL",buttonBigStyle))
				{
					//Load next level
					levelToLoad ++;
					// NEXT LEVEL wraps past the last scene; with sceneCount 5, levelToLoad 5
					// becomes 1.
					if(levelToLoad > SceneNameMap.sceneCount)
					{
						levelToLoad = 1;
					}
					command = GUICommand.loadLevel;
					PlayButtonSound();
				}
				
				if(GUI.Button(new Rect(anchorPoint.x+443,anchorPoint.y+330,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),"REPLAY LEVEL",buttonThinStyle))
				{
					command = GUICommand.replayLevel;
					PlayButtonSound();
				}
			}

			break;

		// Draws the see-through overlay over the won-level backdrop, which stays on; YES sends
		// mainmenu and BACK returns to the results.
		case GUIState.alertEndLevelWinExit:
			blackTranspUp = true;
			if(GUI.Button(new Rect(centerPoint.x-buttonThinStyle.fixedWidth*0.5f,anchorPoint.y+160,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),"YES, MAIN MENU",buttonThinStyle))
			{
				command = GUICommand.mainmenu;
				PlayButtonSound();
			}
			
			
			if(GUI.Button(new Rect(centerPoint.x-buttonBigStyle.fixedWidth*0.5f,anchorPoint.y+240,buttonBigStyle.fixedWidth,buttonBigStyle.fixedHeight),"BACK",buttonBigStyle))
			{
				state = GUIState.endLevelWin;
				PlayButtonSound();
			}
			break;

		// Lost-level screen has one way out, sending mainmenu.
		case GUIState.endLevelLoose:

			blackUp = true;
			//Background texture
			blackStyle.normal.background = guiBGTextures[7];
			
			//Image in the middle of the screen
			//static
			GUI.Box(new Rect(anchorPoint.x, anchorPoint.y, guiResolution.x, guiResolution.y), guiTextures[7], genericStyle);
			
			if(GUI.Button(new Rect(anchorPoint.x+207,anchorPoint.y+325,buttonBigStyle.fixedWidth,buttonBigStyle.fixedHeight),"MAIN MENU",buttonBigStyle))
			{
				command = GUICommand.mainmenu;
				PlayButtonSound();
			}
			
			break;

		case GUIState.mainmenusettings:

			blackUp = true;
			//Background texture
			blackStyle.normal.background = guiBGTextures[8];
			
			//Image in the middle of the screen
			//static
			GUI.Box(new Rect(anchorPoint.x, anchorPoint.y, guiResolution.x, guiResolution.y), guiTextures[8], genericStyle);

			// The button names the mode it switches to, and the command is chosen the same way:
			// fullscreen now gives "WINDOW MODE" and fullscreenoff.
			string fullscreenDisplay = "FULL SCREEN";
			if(IFullScreen.FullScreen)
				fullscreenDisplay = "WINDOW MODE";
			
			if(GUI.Button(new Rect(centerPoint.x-buttonThinStyle.fixedWidth*0.5f,anchorPoint.y+140,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),fullscreenDisplay,buttonThinStyle))
			{
				command = IFullScreen.FullScreen?GUICommand.fullscreenoff:GUICommand.fullscreenon;
				PlayButtonSound();
			}

			if(GUI.Button(new Rect(centerPoint.x-buttonThinStyle.fixedWidth*0.5f,anchorPoint.y+190,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),"RESET SCORES",buttonThinStyle))
			{
				prevstate_level1 = state;
				state = GUIState.alertEraseSaves;
				PlayButtonSound();
			}
			
			// The label names the action, so "SOUNDS ON" appears while muted, and the command
			// matches it.
			string soundDisplay = "SOUNDS OFF";
			if(IMute.Mute)
				soundDisplay = "SOUNDS ON";
			
			if(GUI.Button(new Rect(centerPoint.x-buttonThinStyle.fixedWidth*0.5f,anchorPoint.y+240,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),soundDisplay,buttonThinStyle))
			{
				command = IMute.Mute?GUICommand.soundson:GUICommand.soundsoff;
				PlayButtonSound();
			}
			
			if(GUI.Button(new Rect(centerPoint.x-buttonThinAuxStyle.fixedWidth*0.5f,anchorPoint.y+290,buttonThinAuxStyle.fixedWidth,buttonThinStyle.fixedHeight),"BACK",buttonThinAuxStyle))
			{
				state = GUIState.mainMenu;
				PlayButtonSound();
			}
			
			break;

		// Reuses the settings backdrop, since prevstate_level1 brings the player back to settings.
		case GUIState.alertEraseSaves:

			blackUp = true;
			//Background texture
			blackStyle.normal.background = guiBGTextures[8];
			
			//Image in the middle of the screen
			//static
			GUI.Box(new Rect(anchorPoint.x, anchorPoint.y, guiResolution.x, guiResolution.y), guiTextures[8], genericStyle);
			
			// YES sends resetscore and returns in the same click; CANCEL only returns.
			if(GUI.Button(new Rect(centerPoint.x-buttonThinStyle.fixedWidth*0.5f,anchorPoint.y+160,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),"YES, RESET SCORES",buttonThinStyle))
			{
				//Reset scores
				command = GUICommand.resetscore;
				state = prevstate_level1;
				PlayButtonSound();
			}
			
			
			if(GUI.Button(new Rect(centerPoint.x-buttonBigStyle.fixedWidth*0.5f,anchorPoint.y+230,buttonBigStyle.fixedWidth,buttonBigStyle.fixedHeight),"CANCEL",buttonBigStyle))
			{
				state = prevstate_level1;
				PlayButtonSound();
			}
			break;

		// The paused screen keeps the game view behind a see-through overlay and offers the same
		// screen and sound toggles as settings.
		case GUIState.pausedGame:

			blackTranspUp = true;
			
			//Image in the middle of the screen
			//static
			GUI.Box(new Rect(anchorPoint.x, anchorPoint.y, guiResolution.x, guiResolution.y), guiTextures[9], genericStyle);

			string ffullscreenDisplay = "FULL SCREEN";
			if(IFullScreen.FullScreen)
				ffullscreenDisplay = "WINDOW MODE";
			
			if(GUI.Button(new Rect(centerPoint.x-buttonThinStyle.fixedWidth*0.5f,anchorPoint.y+140,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),ffullscreenDisplay,buttonThinStyle))
			{
				command = IFullScreen.FullScreen?GUICommand.fullscreenoff:GUICommand.fullscreenon;
				PlayButtonSound();
			}

			
			string ssoundDisplay = "SOUNDS OFF";
			if(IMute.Mute)
				ssoundDisplay = "SOUNDS ON";
			
			if(GUI.Button(new Rect(centerPoint.x-buttonThinStyle.fixedWidth*0.5f,anchorPoint.y+190,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),ssoundDisplay,buttonThinStyle))
			{
				command = IMute.Mute?GUICommand.soundson:GUICommand.soundsoff;
				PlayButtonSound();
			}
			
			if(GUI.Button(new Rect(centerPoint.x-buttonThinStyle.fixedWidth*0.5f,anchorPoint.y+240,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight), "QUIT GAME",buttonThinStyle))
			{
				state = GUIState.alertMainMenu;
				PlayButtonSound();

			}
			
			if(GUI.Button(new Rect(centerPoint.x-buttonThinAuxStyle.fixedWidth*0.5f,anchorPoint.y+290,buttonThinAuxStyle.fixedWidth,buttonThinAuxStyle.fixedHeight),"CONTINUE",buttonThinAuxStyle))
			{
				command = GUICommand.continueGame;
				PlayButtonSound();
			}
			

			break;

		// YES sends mainmenupause; BACK returns to the pause screen.
		case GUIState.alertMainMenu:

			blackTranspUp = true;
			if(GUI.Button(new Rect(centerPoint.x-buttonThinStyle.fixedWidth*0.5f,anchorPoint.y+160,buttonThinStyle.fixedWidth,buttonThinStyle.fixedHeight),"YES, MAIN MENU",buttonThinStyle))
			{
				command = GUICommand.mainmenupause;
				PlayButtonSound();
			}
			
			
			if(GUI.Button(new Rect(centerPoint.x-buttonBigStyle.fixedWidth*0.5f,anchorPoint.y+240,buttonBigStyle.fixedWidth,buttonBigStyle.fixedHeight),"BACK",buttonBigStyle))
			{
				state = GUIState.pausedGame;
				PlayButtonSound();
			}

			break;

		// End-game screen; its image depends on character and on whether AA points were granted.
		case GUIState.endGame:

			blackUp = true;
			blackTranspUp = false;

			blackStyle.normal.background = guiBGTextures[10];
			
			// A girl uses textures 10 and 12 and any other character uses 11 and 13, the second of
			// each pair when AA points were granted.
			bool characterBoy_final = (MasterController.selectedCharacterType != CharacterType.girl);

			Texture2D currGameOverText =null;
			if(!characterBoy_final)
			{
				if(!aaPointsGranted)
				{
					currGameOverText = guiTextures[10];
				}
				else
				{
					currGameOverText = guiTextures[12];
				}
			}
			else
			{
				if(!aaPointsGranted)
				{
					currGameOverText = guiTextures[11];
				}
				else
				{
					currGameOverText = guiTextures[13];
				}
			}


			GUI.Box(new Rect(anchorPoint.x, anchorPoint.y, guiResolution.x, guiResolution.y), currGameOverText, genericStyle);
			//813 x 570
			//215 x 86
			GUI.Box(new Rect(anchorPoint.x+203,anchorPoint.y+155,currentEndGameScoreLabel.width,currentEndGameScoreLabel.height),currentEndGameScoreLabel,genericStyle);
			GUI.Box(new Rect(anchorPoint.x+142,anchorPoint.y+175,236,40),endScoreDisplay,endGameTotalScoreBGStyle);
			GUI.Box(new Rect(anchorPoint.x+141,anchorPoint.y+174,236,40),endScoreDisplay,endGameTotalScoreStyle);


			if(aaPointsGranted)
			{
				GUI.Box(new Rect(anchorPoint.x+297,anchorPoint.y+242,100,20),finalAAPoints.ToString(),aaPointsBGStyle);
				GUI.Box(new Rect(anchorPoint.x+296,anchorPoint.y+241,100,20),finalAAPoints.ToString(),aaPointsStyle);
			}
			
			if(GUI.Button(new Rect(anchorPoint.x+207,anchorPoint.y+325,buttonBigStyle.fixedWidth,buttonBigStyle.fixedHeight),"MAIN MENU",buttonBigStyle))
			{
				command = GUICommand.mainmenu;
				PlayButtonSound();
				// Clears the AA flag so the next end-game screen shows the plain version.
				if(aaPointsGranted)
				{
					aaPointsGranted = false;
				}
			}
			
			break;
		}
	}
///
/// ONGUI include in it's own functions ** END **
/// 


	//Common sound methods for the GUI
	private void PlayButtonSound() {
		// Shared click sound for every button in OnGUI.
		sound_controller.PlayOneShot(AudioLabels.BUTTON_CLICK);
	}
	
	void Start () {
	}

//
// ARROW FADE IN CHALLENGE GUI
//
	private int letterFadeInStep=0;
	/// <summary>
	/// Turns on one letter flag for step 0 to 3 and queues the next after 0.05 s; with three arrows
	/// letters appear at 0, 0.05 and 0.1 s.
	/// </summary>
	private void NextFadeWord(int currStep) // from 0 to 3
	{
		switch(currStep)
		{
		case 0:
			letter1Up = true;
			break;
		case 1:
			letter2Up = true;
			break;
		case 2:
			letter3Up = true;
			break;
		case 3:
			letter4Up = true;
			break;
		}
		StartCoroutine("FadeInNextLetter");
	}

	/// <summary>
	/// Per-arrow visibility for the fade-in; OnGUI skips any arrow whose flag is still false.
	/// </summary>
	bool letter1Up = false;
	bool letter2Up = false;
	bool letter3Up = false;
	bool letter4Up = false;

	/// <summary>
	/// Stops once every arrow has been shown, so steps never go past arrowsCount.
	/// </summary>
	private IEnumerator FadeInNextLetter()
	{

		yield return new WaitForSeconds(0.05f);
		letterFadeInStep ++;
		if(letterFadeInStep < arrowsCount)
		{
			NextFadeWord(letterFadeInStep);
		}
	}

	/// <summary>
	/// Stops a sound run left from an earlier challenge before restarting, so two runs never play
	/// at once.
	/// </summary>
	private void ArrowChallengeSoundInit() {
		StopCoroutine("WaitNextArrowSound");
		arrowChallengeSoundCount = -1;
		StartCoroutine("WaitNextArrowSound");
	}
	
	/// <summary>
	/// Plays the key at the current index, then queues the next.
	/// </summary>
	private void ArrowChallengeSoundPlay() {
		string next_arrow_sound = GetChallengeKeySound(challengeKeyList[arrowChallengeSoundCount]);
		sound_controller.PlayOneShot(next_arrow_sound);
		StartCoroutine("WaitNextArrowSound");
	}
	
	/// <summary>
	/// One sound every 0.08 s; four keys play at 0.08, 0.16, 0.24 and 0.32 s.
	/// </summary>
	private IEnumerator WaitNextArrowSound() {
		yield return new WaitForSeconds(0.08f);
		arrowChallengeSoundCount ++;
		if(arrowChallengeSoundCount<challengeKeyList.Count) {
			ArrowChallengeSoundPlay();
		}
		
	}

	//
	//END ARROW ANIMATION
	//

	void Update () {

		//Challenge animation key tap
		if(deadChallengeStep)
		{
			// Each frame closes 40 percent of the remaining gap, so speed depends on frame rate; a
			// 500 px gap becomes 300, then 180. It snaps and stops within 0.1 px.
			animatedY = Mathf.Lerp(animatedY,animatedTargetY,0.4f);
			if(animatedY > animatedTargetY - 0.1f)
			{
				animatedY = animatedTargetY;
				deadChallengeStep = false;
			}
		}

		// Aims 30 px above the point where the arrow leaves the top edge, so the ease does not
		// slow to a crawl before the stop test passes. With a 100 px texture the target is -130
		// and the value is clamped at -100.
		if(animatedYArrow1) 
		{

			// Each flight is sized from the first arrow's captured texture.
			animatedYArrow1Val = Mathf.Lerp(animatedYArrow1Val,-arrowsTexture[0][2].height-30f,0.4f);
			if(animatedYArrow1Val<-arrowsTexture[0][2].height+0.1f)
			{
				animatedYArrow1 = false;
				animatedYArrow1Val = -arrowsTexture[0][2].height;
			}
		}

		if(animatedYArrow2) 
		{
			
			animatedYArrow2Val = Mathf.Lerp(animatedYArrow2Val,-arrowsTexture[0][2].height-30f,0.4f);
			if(animatedYArrow2Val<-arrowsTexture[0][2].height+0.1f)
			{
				animatedYArrow2 = false;
				animatedYArrow2Val = -arrowsTexture[0][2].height;
			}
		}

		if(animatedYArrow3) 
		{
			
			animatedYArrow3Val = Mathf.Lerp(animatedYArrow3Val,-arrowsTexture[0][2].height-30f,0.4f);
			if(animatedYArrow3Val<-arrowsTexture[0][2].height+0.1f)
			{
				animatedYArrow3 = false;
				animatedYArrow3Val = -arrowsTexture[0][2].height;
			}
		}
		
		if(animatedYArrow4) 
		{
			
			animatedYArrow4Val = Mathf.Lerp(animatedYArrow4Val,-arrowsTexture[0][2].height-30f,0.4f);
			if(animatedYArrow4Val<-arrowsTexture[0][2].height+0.1f)
			{
				animatedYArrow4 = false;
				animatedYArrow4Val = -arrowsTexture[0][2].height;
			}
		}

		//StartUp Announcements
		if(announcingStart)
		{
			// Centre X for the decal, and the right edge as the exit point.
			float anchorTo = Screen.width*0.5f - currentStartImage.width*0.5f;
			float anchorOut = Screen.width;
			
			if(announcingIn)
			{
				// Slides in fast with a factor of 0.7; on arrival it starts the hold timer, after
				// which the exit slide begins.
				announceAnchor_x = Mathf.Lerp(announceAnchor_x,anchorTo,0.7f);
				if(announceAnchor_x > anchorTo - 0.1f) {
					announceAnchor_x = anchorTo;
					announcingIn = false;
					StartCoroutine("WaitToAnnounceOut");
				}
			}
			
			// Slides out more slowly with a factor of 0.4 and stops at the right edge;
			// announcingStart stays true, so the decal is still drawn at that X.
			if(announcingOut)
			{
				announceAnchor_x = Mathf.Lerp(announceAnchor_x,anchorOut,0.4f);
				if(announceAnchor_x > anchorOut - 0.1f) {
					announceAnchor_x = anchorOut;
					announcingOut = false;
				}
			}
		}

		// Rises until the text's bottom edge meets the screen bottom, then starts the 4 s timer
		// before it drops again.
		if(robotTextFadeIn)
		{
			// Moving upward means Y falls, so arrival is tested with "less than the limit plus
			// 0.1".
			float bottomLimit = Screen.height - curr_robot_text.height;
			
			anchorRobotText_Y = Mathf.Lerp(anchorRobotText_Y,bottomLimit,0.4f);
			
			if(anchorRobotText_Y < bottomLimit + 0.1f)
			{
				robotTextFadeIn = false;
				anchorRobotText_Y = bottomLimit;
				//Wait to fadeoutRobot
				StartCoroutine("WaitToFadeRobotTextOut");
			}
		}
		
		
		// Drops back to the screen bottom edge and then stops drawing the text.
		if(robotTextFadeOut)
		{
			float topLimit = Screen.height;
			
			anchorRobotText_Y = Mathf.Lerp(anchorRobotText_Y,topLimit,0.4f);
			
			if(anchorRobotText_Y> topLimit - 0.1f)
			{
				robotTextFadeOut = false;
				anchorRobotText_Y = topLimit;
				robotTextUp = false;
			}
		}
	}
}
