/*
 * Plays a robot's fly-in, idle, one of three cycle clips and fly-out as a queue, keeping the jet
 * particles on their anchors every frame. Init picks the cycle index and pushes the same index to
 * the GUI captions. It also starts timed coroutines that sum clip lengths to kill and restart the
 * jets, play the matching sound, notify the LevelController and stop the jets at the end.
 */
using UnityEngine;
using System.Collections;

public class MainRobotInit : MonoBehaviour {
	
	public AnimationClip fly_In;
	public AnimationClip fly_Out;
	public AnimationClip idle;
	
	public AnimationClip[] cycle_animations;
	AnimationClip chosenAnimation;

	LevelController responder;
	
	public ParticleEmitter jet_Hand_L;
	public ParticleEmitter jet_Hand_R;
	public ParticleEmitter jet_Foot_L;
	public ParticleEmitter jet_Foot_R;
	
	public Transform jet_Anchor_Hand_L;
	public Transform jet_Anchor_Hand_R;
	public Transform jet_Anchor_Foot_L;
	public Transform jet_Anchor_Foot_R;
	
	float respondTime;
	
	void Awake() {
	
		// Nothing plays until Init queues the clips.
		animation.playAutomatically = false;
	}
	
	void Update() {

		jet_Hand_L.transform.position = jet_Anchor_Hand_L.position;
		jet_Hand_R.transform.position = jet_Anchor_Hand_R.position;
		jet_Foot_L.transform.position = jet_Anchor_Foot_L.position;
		jet_Foot_R.transform.position = jet_Anchor_Foot_R.position;
	}
	
	public void Init(LevelController _responder) {
	
		responder = _responder;
		
		// Values 0 to 4 map to 0,0,1,1,2, so indices 0 and 1 each come up two times in five and
		// index 2 once.
		int value = Random.Range(0, 5);
		
		switch(value) {
			
			case (0):
			case (1):
					value = 0;
					break;

			case (2):
			case (3):
					value = 1;
					break;

			case (4):
			case (5):
					value = 2;
					break;
		}
		
		chosenAnimation = cycle_animations[value];
		
		StartCoroutine("KillJetsOnPlace");
		StartCoroutine("RestartJetsOnPlace");
		
		// With fly_In 3s, idle 2s and a 4s cycle clip, the level is told at 7s, halfway through
		// the cycle clip.
		respondTime = fly_In.length + idle.length + chosenAnimation.length * 0.5f;
		
		StartCoroutine("RespondToLevel");
		StartCoroutine("WaitToAudio", value);
		
		StartCoroutine("Die");
		
		responder.PushGUIRobotCaptions(value);
		
		animation.Play(fly_In.name);
		animation.CrossFadeQueued(idle.name, 0.2f);
		animation.CrossFadeQueued(chosenAnimation.name, 0.2f);
		animation.CrossFadeQueued(fly_Out.name, 0.2f);		
	}
	
	IEnumerator WaitToAudio(int whichAudio) {
		
		yield return new WaitForSeconds(.1f);
		string audio = string.Empty;
		
		switch(whichAudio) {
			
			case(0):
				audio = AudioLabels.INIT_ROBOT_MENANCING;
				break;
			
			case(1):
				audio = AudioLabels.INIT_ROBOT_CONFIDENT;
				break;
			
			case(2):
				audio = AudioLabels.INIT_ROBOT_ANGRY;
				break;
				
		}
		
		SendMessage("PlayAudioOneShotGlobal", audio, SendMessageOptions.DontRequireReceiver);
		
	}
	
	IEnumerator RespondToLevel() {
		
		yield return new WaitForSeconds(respondTime);
		
		responder.MainRobotDone();
	}
	
	//------------kill jets
	IEnumerator KillJetsOnPlace() {
		// Jets stop one second before fly_In ends, at 2s in the example above.
		yield return new WaitForSeconds(fly_In.length - 1.0f);
		KillJets();
	}

	IEnumerator RestartJetsOnPlace() {
		
		// Jets restart 0.5s before the cycle clip ends, at 8.5s in the example.
		float restJets = fly_In.length + idle.length + chosenAnimation.length - 0.5f;
		
		yield return new WaitForSeconds(restJets);
		EmitJets();
	}

	IEnumerator Die() {
	
		// Sum of all four clips, so the jets stop again when fly_Out ends.
		float dieTime = fly_In.length + idle.length + chosenAnimation.length + fly_Out.length;
		
		yield return new WaitForSeconds(dieTime);
		KillJets();
	}
		
	/// <summary>
	/// The Halo is fetched by name and cast to Behaviour so it toggles with the particles; each jet
	/// object must have one.
	/// </summary>
	void EmitJets() {
		
		jet_Hand_L.emit = true;
		jet_Hand_R.emit = true;
		jet_Foot_L.emit = true;
		jet_Foot_R.emit = true;
		
		((Behaviour)jet_Hand_L.gameObject.GetComponent("Halo")).enabled = true;
		((Behaviour)jet_Hand_R.gameObject.GetComponent("Halo")).enabled = true;
		((Behaviour)jet_Foot_L.gameObject.GetComponent("Halo")).enabled = true;
		((Behaviour)jet_Foot_R.gameObject.GetComponent("Halo")).enabled = true;
	}
	
	void KillJets() {
		
		jet_Hand_L.emit = false;
		jet_Hand_R.emit = false;
		jet_Foot_L.emit = false;
		jet_Foot_R.emit = false;
		
		((Behaviour)jet_Hand_L.gameObject.GetComponent("Halo")).enabled = false;
		((Behaviour)jet_Hand_R.gameObject.GetComponent("Halo")).enabled = false;
		((Behaviour)jet_Foot_L.gameObject.GetComponent("Halo")).enabled = false;
		((Behaviour)jet_Foot_R.gameObject.GetComponent("Halo")).enabled = false;
	}
}
