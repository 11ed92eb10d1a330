/*
 * Runs the key-press challenge for a dunk and turns its result into a dunk type. AlignForDunk
 * aligns the player, slows time and starts the steps. The GUI controller shows each step, Update
 * reads it key by key, and input or a timer closes it as success or failure; the next step follows
 * after a short pause. DunkNow counts the successful steps, scales them to a DunkType passed to
 * the player, GUI and score controllers, moves the player onto the key position and later triggers
 * the hoop particles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DunkSystemController : MonoBehaviour {
	
	public Transform keyTransform;
	
	//GRAB KEYCODE SETTINGS
	private List<List<KeyCode>> challengeString;
	/// <summary>
	/// Holds one success or failure per finished step, in step order; CloseChallenge reads one
	/// entry for every step.
	/// </summary>
	private List<bool> challengeInput;
	private bool recordingChallenge = false;
	private int challengeStep = 0;
	private List<KeyCode> challengeKeyList;
	private bool stepRecorded = false;
	
	private bool locked = false;
	private KeyCode lockedKeyCode;
	private int keyStep = 0;
	
	private float timeScaleSpam = 0.3f;
	private float dunkSlowMoSpeed = 0.3f;
	
	private float letterRecordTime = 1.5f;
	
	private GameObject player;
	private RunnerController playerRunController;
	private GUIController gui_controller;
	private ScoreController score_controller;
	
	public GrabHoopSystem grabHoop_controller;
	
	
	
	// Use this for initialization
	void Start () {
		gui_controller = (GUIController) GameObject.FindObjectOfType(typeof(GUIController));
		score_controller = (ScoreController) GameObject.FindObjectOfType(typeof(ScoreController));
	}
	
	
	void Update () {
		if(recordingChallenge){
			if(!stepRecorded){
				if(Input.anyKeyDown){
					if(!locked){
						locked = true;
						KeyCode keyCode = challengeKeyList[keyStep];
						// A right key moves keyStep forward, and finishing the step's keys records
						// success; any wrong key fails the whole step at once.
						if(Input.GetKeyDown(keyCode)){
							
							if(gui_controller){
								gui_controller.CaptureKey(keyStep);
							}
							
							keyStep++;
							if(keyStep == challengeKeyList.Count){
								challengeInput.Add(true);
								stepRecorded = true;
								
							}
						}else{
							keyStep = 0;
							challengeInput.Add(false);
							stepRecorded = true;
							if(gui_controller){
								gui_controller.KillChallengeStep();
							}
						}
					}
				}
			}
		}
		
		// Releasing the key recorded by OnGUI unlocks input for the next press; a press that left
		// no key code (a mouse click) unlocks on the next frame without a new press.
		if(locked){
			if(lockedKeyCode != 0 ? Input.GetKeyUp(lockedKeyCode) : !Input.anyKeyDown){
				lockedKeyCode = 0;
				locked = false;
			}
		}
		
		
	}
	
	public void AlignForDunk(){
		player = GameObject.FindGameObjectWithTag("Player");
		playerRunController = (RunnerController) player.GetComponent(typeof(RunnerController));
		playerRunController.AutoAlignForDunk(keyTransform.position);
		OpenChallenge();
	}
	
	void OpenChallenge(){
		
		StartCoroutine(FadeTime(timeScaleSpam,.5f));
		
		challengeString = ChallengeDictionary.GetChain(MasterController.Difficulty);
		challengeInput = new List<bool>();
		// Splits the time budget over the steps: 1.5 s over four steps gives 0.375 s each. It is
		// counted in scaled time, so slow motion stretches it in real time.
		letterRecordTime = letterRecordTime / challengeString.Count ;
		
		RecordChallenge();
	}
	
	void RecordChallenge(){
		challengeKeyList = challengeString[challengeStep];
		keyStep = 0;
		
		recordingChallenge = true;
		stepRecorded = false;
		
		if(gui_controller != null){
			gui_controller.SetChallengeKey(challengeKeyList);
		}
		
		StartCoroutine("RecordingChallengeResult");
	}
	
	/// <summary>
	/// If time runs out before the step is finished, the step is recorded as a failure; either way
	/// the next step starts 0.1 s later.
	/// </summary>
	IEnumerator RecordingChallengeResult(){
		yield return new WaitForSeconds(letterRecordTime);
		if(!stepRecorded){
			stepRecorded = true;
			challengeInput.Add(false);
			if(gui_controller){
				gui_controller.KillChallengeStep();
			}
		}
		StartCoroutine("PauseForNext");
	}
	
	IEnumerator PauseForNext(){
		yield return new WaitForSeconds(0.1f);
		NextChallenge();
	}
	
	void NextChallenge(){
		challengeStep++;
		if(challengeStep < challengeString.Count){
			RecordChallenge();
		}else{
			recordingChallenge = false;
		}
	}
	
	public void DunkNow(){
		CloseChallenge();
	}
	
	void CloseChallenge(){
		DunkType dunkType = DunkType.World;
		
		int successInput = 0;
		for(int i = 0; i < challengeString.Count ; i++){
			if(challengeInput[i]){
				successInput++;
			}
		}
		
		
		// Scales the share of successful steps to the value of DunkType.World, then floors it: 3
		// of 4 steps gives the floor of 0.75 times that value, and all steps give World itself.
		float dunkFactor = successInput * (float)dunkType / challengeString.Count;
		
		StartCoroutine(FadeTime(dunkSlowMoSpeed,.5f));
		
		playerRunController.DunkNow( (DunkType) Mathf.FloorToInt(dunkFactor));
		
		//DUNK THE CHARACTER
		Vector3 pos = keyTransform.position;
		
		// Keeps the player's height and moves only its horizontal position onto the key position.
		pos.y = player.transform.position.y;
		player.transform.position = pos;
		
		if(gui_controller){
			gui_controller.ShowDecalCapture( (DunkType) Mathf.FloorToInt(dunkFactor));
		}
		
		if(score_controller){
			score_controller.RegisterDunkType( (DunkType) Mathf.FloorToInt(dunkFactor));
		}
		
		StartCoroutine("WaitToBlowHoop");
	}
	
	IEnumerator WaitToBlowHoop(){
		yield return new WaitForSeconds(1.1f);
		grabHoop_controller.BoomParticles();
	}
	
	
	/// <summary>
	/// Eases Time.timeScale toward aValue over about aTime seconds by lerping from the last value
	/// with a t that grows by deltaTime/aTime. deltaTime is scaled, so a falling time scale
	/// lengthens the fade.
	/// </summary>
	IEnumerator FadeTime(float aValue, float aTime){
		float timeScale = Time.timeScale;
	    float t = 0;
	    while(t < 1){
	      timeScale = Mathf.Lerp(timeScale, aValue, t);
	       Time.timeScale = timeScale;
	       yield return null;
	       t += Time.deltaTime / aTime;
	    }
	}
	
	
	
	void  OnGUI (){
		
		// Event.current gives the actual key pressed, which Update compares against for the
		// release check. Only a press that Update locked on is recorded.
		if(recordingChallenge){
			if(locked && lockedKeyCode == 0 && Input.anyKeyDown){
				lockedKeyCode = Event.current.keyCode;
			}
		}
	}
}
