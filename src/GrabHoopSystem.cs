/*
 * Drives a robot toward endPoint while its fly clip plays, then drops and hides it. Init turns
 * dragging on and queues the fly clip after the default clip. Update then sets the speed from the
 * horizontal distance to the runner and steps the robot toward endPoint. Within 0.1 units,
 * InitDrop plays the drop clip and hides the robot once it ends. RobotGone makes the robot rise
 * instead.
 */
using UnityEngine;
using System.Collections;

public class GrabHoopSystem : MonoBehaviour {
	
	public AnimationClip robotGrabHoopAnimation;
	public AnimationClip robotFlyAnimation;
	public AnimationClip robotDropAnimation;
	
	public GameObject robot;
	public SkinnedMeshRenderer robotRenderer;
	public MeshRenderer robotJetPackRenderer;
	
	Animation animation_controller;
	
	public ParticleEmitter minionEngine1;
	public ParticleEmitter minionEngine2;
	
	public ParticleEmitter sparks_1;
	public ParticleEmitter sparks_2;
	
	
	float speed;
	float fastestSpeed;
	float goAwaySpeed = 6.0f;
	
	float speedRadius = 40.0f;
	float slowestSpeed = 5.0f;
	float constantSpeed = 2.0f;
	
	public Transform endPoint;
	RunnerController playerRunController;
	
	bool dragging;
	bool isGoneRobot;
	
	public ParticleEmitter boomParticles;
	
	void Awake() {
		animation_controller = robot.animation;
		animation_controller.Stop();
	}
	
	public void Init(RunnerController characterControl) {
		
		playerRunController = characterControl;
		dragging = true;
		animation_controller.Play();		
		animation_controller.CrossFadeQueued(robotFlyAnimation.name, 0.2f);
	}
	
	void InitDrop() {
		
		animation_controller.CrossFade(robotDropAnimation.name, 0.2f);
		
		StopSpark();
		StartCoroutine("HideMinion");
	}
	
	IEnumerator HideMinion() {
		
		yield return new WaitForSeconds(robotDropAnimation.length);
		
		robotRenderer.enabled = false;
		robotJetPackRenderer.enabled = false;
		StopMinionEngines();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(animation_controller.IsPlaying(robotFlyAnimation.name) && dragging) {
		

			Vector3 playerPosition = playerRunController.transform.position;
				playerPosition.y = 0;
			Vector3 robotPosition = robot.transform.position;
				robotPosition.y = 0;
		
			
			
			float dist = Vector3.Distance(playerPosition, robotPosition);
			
			// Beyond 40 units it moves at 5. Inside, the speed is the runner's moveSpeed plus 2 *
			// 40 / dist, so at 20 units it is moveSpeed + 4, and it grows as the gap shrinks.
			if(dist > speedRadius) {
				
				speed = slowestSpeed;	
			
			} else {
				
				fastestSpeed = playerRunController.moveSpeed + constantSpeed * (speedRadius / dist);
				speed = fastestSpeed;
			}
		
			
			float distToTarget = Vector3.Distance(robot.transform.position, endPoint.position);
		
			// Snaps to endPoint on arrival; with dragging false, this block does not run again.
			if(distToTarget <= .1f) {
				
				dragging = false;				
				robot.transform.position = endPoint.position;
				
				InitDrop();
			
			} else {
			
				if(!isGoneRobot) {
				
					Vector3 dir = (endPoint.position - robot.transform.position).normalized;					
					robot.transform.Translate(dir * Time.deltaTime * speed);
				
				} else {
					
					// After RobotGone it rises at 6 units per second instead of approaching
					// endPoint.
					robot.transform.Translate(Vector3.up * Time.deltaTime * goAwaySpeed);
				}
			}
		}
	}
	
	public void RobotGone() {
		isGoneRobot = true;
		StopSpark();
	}
	
	void StopSpark() {
		
		sparks_1.emit = false;
		sparks_2.emit = false;
	}
	
	void StopMinionEngines() {
		
		minionEngine1.emit = false;
		minionEngine2.emit = false;
	}
	
	public void BoomParticles() {
		
		boomParticles.Emit(100);
	}
}
