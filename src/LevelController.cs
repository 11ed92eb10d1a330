/*
 * Runs one level. Awake keeps the chosen character, destroys the other and hands the survivor to
 * the camera, thrower and radar; the robot intro then calls back MainRobotDone. From there,
 * coroutines wait, auto-run the runner and end the intro, either through MasterController or
 * directly through StartGame. While progress is on, Update reports the main character's and the
 * robot's share of the way to levelEndPoint, and repeating timers raise openGrantLife and
 * openGrantJump until the pre-dunk stops them. Calls into MasterController are skipped when none
 * exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {
	
	private MasterController master_controller;
	
	public int levelIndex;
	
	public List<GameObject> characters;
	
	[HideInInspector]
	public GameObject mainCharacter;
	
	public AudioClipInfo musicClipInfo;
	
	public SmoothFollowCamera camera_controller;
	RunnerController moveController;
	public GrabHoopSystem grabHoop_controller;
	public MainRobotInit mainRobot_controller;
	public ThrowSystemController enemyThrow_controller;
	public CoinSystemController coinSystem_controller;
	public Radar radar_controller;

	public Transform levelEndPoint;
	
	private bool calculateProgress;
	
	private float minionInitDistance;
	private float mainCharInitDistance;
	
	[HideInInspector]
	public bool loseWin;
	
	private bool isPlayingAnimatic;
	
	float introRunTime = 3f;
	
	[HideInInspector]
	public bool openGrantLife;
	
	[HideInInspector]
	public bool openGrantJump;
	
	SceneNameMap nameMap = new SceneNameMap();
	
	void Awake()
	{
		master_controller = (MasterController) GameObject.FindObjectOfType(typeof(MasterController));
		
		isPlayingAnimatic=true;
		
		if ( master_controller != null )
		{
			// MasterController.Update waits for this name while loading, comparing it with its own
			// map entry to leave the loading state.
			master_controller.inLevelName = nameMap.map[levelIndex];
			
			if ( MasterController.selectedCharacterType == CharacterType.girl )
			{
				// The girl is expected at index 1 and the boy at 0. mainCharacter is taken before
				// the removal because removing index 0 shifts the girl down.
				mainCharacter = characters[1];
				RemoveCharacter(0);
			}
			else
			{
				mainCharacter = characters[0];
				RemoveCharacter(1);
			}
			
			master_controller.IsLevelAnimatic();
			
			coinSystem_controller.Init( master_controller.selectedTeam.coinTexture );
			
		}
		else
		{
			Debug.LogError("Master Controller Not Found");
			
			coinSystem_controller.Init( null );
			
			mainCharacter = characters[0];
			RemoveCharacter(1);
		}
		
		moveController = (RunnerController) mainCharacter.GetComponent(typeof(RunnerController));
		// The runner is held still until StartGame resumes it.
		moveController.StopController();
		
		StartInGameAnimatic();
		
		camera_controller.InitCamera();
		camera_controller.FollowTarget(mainCharacter);
		
		enemyThrow_controller.Init(mainCharacter);
		radar_controller.InitRadar(mainCharacter);
		
		
	}
	//Awake
	
	void RemoveCharacter(int index)
	{
		// Indexes past the end are ignored, so a list holding one character survives the removal
		// call.
		if (index >= characters.Count)
		{
			return;
		}
		
		GameObject toDestroy = characters[index];
		Destroy(toDestroy);
		characters.RemoveAt(index);
	}//RemoveCharacter
	
	
	// Use this for initialization
	void Start ()
	{
	}
	//Start
	
	// Update is called once per frame
	void Update ()
	{
		// Once the status turns inGame, isPlayingAnimatic makes this start the game only once.
		if (MasterController.GameStatus == GameState.inGame && isPlayingAnimatic)
		{
			StartGame();
		}
		
		if (calculateProgress && master_controller != null)
		{
			float robotDist = Vector3.Distance(grabHoop_controller.robot.transform.position, levelEndPoint.position);
			float mainCharDist = Vector3.Distance(mainCharacter.transform.position, levelEndPoint.position);
			
			// Progress is the covered share of the starting distance: starting 100 units away and
			// now 25 away gives 1 - 25/100 = 0.75.
			robotDist = 1 - (robotDist / minionInitDistance);
			mainCharDist = 1 - (mainCharDist / mainCharInitDistance);
			
			// Once a runner is past the end point along z, its progress is pinned at 1 rather than
			// computed from a distance that grows again.
			if ( grabHoop_controller.robot.transform.position.z > levelEndPoint.position.z )
			{
				robotDist = 1f;
			}
			if ( mainCharacter.transform.position.z > levelEndPoint.position.z )
			{
				mainCharDist = 1f;
			}
			master_controller.BroadcastProgress( mainCharDist, robotDist );
		}
	}
	//Update
	
	void StartInGameAnimatic()
	{
		mainRobot_controller.Init(this);
	}
	
	public void MainRobotDone()
	{
		// Both baselines take the main character's distance at this moment, so the robot's
		// progress is measured against it too.
		minionInitDistance = mainCharInitDistance = Vector3.Distance(mainCharacter.transform.position, levelEndPoint.position);
		
		grabHoop_controller.Init(moveController);
		camera_controller.SwitchCameraInitToFirst();
		
		// Control is given back 3 seconds plus introRunTime later.
		StartCoroutine("PrepareForGame");
		
		calculateProgress=true;
		
		if ( musicClipInfo!= null )
		{
			SendMessage("PlayAudioLoopLocal", musicClipInfo, SendMessageOptions.DontRequireReceiver);
		}
	}
	//MainRobotDone
	
	IEnumerator PrepareForGame()
	{
		yield return new WaitForSeconds(3f);
		moveController.AutoRun();
		
		if ( master_controller != null )
		{
			master_controller.AnnounceGameStart();
		}
		
		StartCoroutine("StartControllerWithDelay");
	}
	//PrepareForGame
	
	IEnumerator StartControllerWithDelay()
	{
		yield return new WaitForSeconds(introRunTime);
		if ( master_controller != null )
		{
			master_controller.LevelAnimaticDone();
		}
		else
		{
			StartGame();
		}
	}//StartControllerWithDelay
	
	
	void StartGame()
	{
		isPlayingAnimatic = false;
		moveController.ResumeController();
		StartPowerGivers();
	}
	//StartGame
	
	void StartPowerGivers()
	{
		StartCoroutine("GrantLifeTimer");
		StartCoroutine("GrantLifeOverallTimer");
		StartCoroutine("GrantJumpOverallTimer");
	}
	//StartPowerGivers
	
	void StopPowerGivers()
	{
		StopCoroutine("GrantLifeTimer");
		StopCoroutine("GrantLifeOverallTimer");
		StopCoroutine("GrantJumpOverallTimer");
	}
	//StopPowerGivers
	
	IEnumerator GrantLifeTimer()
	{
		// Re-arms itself every 10 seconds; the life offer opens only while fewer than 2 lives
		// remain.
		yield return new WaitForSeconds(10);
		if ( MasterController.Lives < 2 )
		{
			openGrantLife = true;
		}
		StartCoroutine("GrantLifeTimer");
	}
	//GrantLifeTimer
	
	IEnumerator GrantLifeOverallTimer()
	{
		// Offers a life every 35 seconds whatever the count.
		yield return new WaitForSeconds(35f);
		
		openGrantLife = true;
		StartCoroutine("GrantLifeOverallTimer");
	}
	//GrantLifeOverallTimer
	
	IEnumerator GrantJumpOverallTimer()
	{
		yield return new WaitForSeconds(10f);
		
		// Random.Range with ints excludes the top, giving 1 to 4. Only 2 and 4 are even, so a jump
		// is offered about half the time when the runner's super jumps aren't full.
		int rnd = Random.Range(1,5);
		
		if (rnd%2 == 0 && !CharHasJumps() )
		{
			Debug.Log("Jump Open By Grant 20 Seconds");
			openGrantJump = true;
		}
		StartCoroutine("GrantJumpOverallTimer");
	}
	//GrantJumpOverallTimer
	
	public void IsPrealigningForDunk()
	{
		// Stops progress reporting and all three grant timers once the dunk sequence begins.
		calculateProgress=false;
		camera_controller.IsPredunking=true;
		SendMessage("StopMusic", SendMessageOptions.DontRequireReceiver);
		SendMessage("PlayAudioOneShotGlobal", AudioLabels.PREDUNK, SendMessageOptions.DontRequireReceiver);
		StopPowerGivers();
	}
	//IsPrealigningForDunk
	
	public void IsDunkingNow()
	{
		camera_controller.SwitchFirstToSecond();
	}
	//IsDunkingNow
	
	public bool CharHasJumps()
	{
		return moveController.hasFullSuperJumps();
	}
	//CharHasJumps
	
	public void LooseLevel()
	{
		grabHoop_controller.RobotGone();
		
		if ( master_controller != null )
		{
			master_controller.LevelLose();
		}
	}
	//LooseLevel
	
	public void WinLevel(float eventTime)
	{
		if ( master_controller != null )
		{
			master_controller.LevelWin(eventTime);
		}
		camera_controller.SwitchSecondToThird(eventTime);
		
	}
	//WinLevel
	
	public void AnnounceCareful(AnnonceDecalType type)
	{
		if ( master_controller != null )
		{
			master_controller.AnnounceCareful(type);	
		}
	}//AnnounceCareful
	
	public void PushGUIRobotCaptions(int which)
	{
		if ( master_controller != null )
		{
			master_controller.PushGUIRobotCaptions(which);	
		}
	}//PushGUIRobotCaptions
	
}
