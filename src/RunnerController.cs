/*
 * Drives a running character through a CharacterController. Each Update reads buffered jump,
 * super-jump and slide presses, applies gravity, ramps up run speed, steers, moves, then picks an
 * animation from _characterState and sets facing. Tripping, dunking and dying stop forward motion
 * and are timed by coroutines that clear flags or move the state on. Lives are kept on
 * MasterController, super-jump counts go to the CollectibleController, and dunk, win and loss go
 * to the LevelController. StopController, AutoRun, AutoAlignForDunk and DunkNow let other scripts
 * take over steering.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Awake fetches this CharacterController; Unity adds one automatically when the script is
/// attached.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class RunnerController : MonoBehaviour {
	private CharacterController controller;
	/// <summary>
	/// Forward push fed to UpdateDirection as the vertical axis. StopController sets axisVPush to
	/// zero and AutoRun restores it from initAxisVPush.
	/// </summary>
	private float initAxisVPush = 1.0f;
	private float axisVPush = 1.0f;
	
	private LevelController level_controller;
	private CollectibleController collectible_controller;
	
	public Animation _animation;
	public AnimationClip idleAnimation;
	public AnimationClip runAnimation;
	public AnimationClip sprintAnimation;
	public AnimationClip jumpPoseAnimation;
	public AnimationClip superJumpPoseAnimation;
	public AnimationClip tripAnimation;
	public AnimationClip slideAnimation;
	public AnimationClip hitFallAnimation;
	public AnimationClip looseAnimation;
	
	public BasketballSwitch basketSwitch;
	public GameObject rbOffBasketball;
	
	private AnimationClip currentJumpAnimation;
	private float currentJumpHeight;
	
	/// <summary>
	/// Added to runSpeed on each ApplyRunMultiplier call, which is once per unpaused frame while
	/// steering, so the speed ramp follows frame count rather than elapsed time.
	/// </summary>
	private float multiplier = 0.01f; 
	private float initRunMaxAnimationSpeed = 1.0f; // animation will wait until the speed catches nth animation speed control
	private float runMaxAnimationSpeed = 1.0f;
	private float sprintWeightShift = 0.0f;
	private float jumpAnimationSpeed = 1.0f;
	private float jumpHeight = 1.3f;
	private float superJumpHeight = 2.5f;
	private float lastTrippTime = 0.0f;
	/// <summary>
	/// Running turns into Sprinting once runSpeed reaches topRunSpeed times this: 15 × 0.65 = 9.75,
	/// which takes 675 frames from the start speed of 3.
	/// </summary>
	private float switchPaceMagnitude = 0.65f; // slow sprit and sprint switch
	/// <summary>
	/// Awake adds the trip clip length to this. With a 1.5 s clip, for example, new hits are
	/// ignored for 2.5 s after a trip.
	/// </summary>
	private float minTrippTime = 1.0f;
	private float slideAnimationSpeed = 1.2f;
	
	[HideInInspector]
	public float outRunAnimSpeed = 0.0f;	 	// output running speed by animator
	private float verticalSpeed = 0.0f;
	[HideInInspector]
	public float moveSpeed = 0.0f;
	[HideInInspector]
	public float runSpeed = 3.0f;
	[HideInInspector]
	public float topRunSpeed = 15.0f;
	[HideInInspector]
	public float initRunSpeed = 3.0f;
	private float speedSmoothing = 10.0f; 	 	// acceleration and deceleration factor
	private float rotateSpeed = 500.0f;
	private Vector3 moveDirection = Vector3.zero;

	/// <summary>
	/// Minimum gap between jumps. It is 0.05 s only until the first jump; after that it is the jump
	/// clip length divided by jumpAnimationSpeed.
	/// </summary>
	private float jumpRepeatTime = 0.05f;
	private bool isControllable = true;
	private float gravity = 20.0f;
	private CollisionFlags collisionFlags;
	private bool tripping = false;
	private bool jumping = false;
	private bool sliding = false;
	private bool dunking = false;

	/// <summary>
	/// -10 lies far enough in the past that -10 + jumpTimeout is below any Time.time, so no jump
	/// fires at startup. DidJump resets the value to this, so one press gives one jump.
	/// </summary>
	private float lastJumpButtonTime = -10.0f;
	/// <summary>
	/// -1 + jumpRepeatTime is negative, so the first jump is never blocked.
	/// </summary>
	private float lastJumpTime = -1.0f;
	/// <summary>
	/// Tells DidJump whether to spend a super-jump charge or make a normal jump.
	/// </summary>
	private bool fromSuperJump = false;

	private float lastSlideButtonTime = -10.0f;
	private float lastSlideTime = -1.0f;
	private float slideRepeatTime = 1.0f;

	private float jumpTimeout = 0.15f;
	private float slideTimeout = 0.15f;
	private int maxSuperJumps = 3;
	private string jumpSound = string.Empty;
	
	/// <summary>
	/// Stays between 0 and maxSuperJumps: a recharge tops it up to 3 and each super jump takes one.
	/// </summary>
	private int superJumpCount = 0;
	/// <summary>
	/// Set when a recharge is collected in the air; Update applies it once jumping is false.
	/// </summary>
	private bool superJumpQueued = false;
	/// <summary>
	/// A hit taken during a jump is held here and applied through DidTrip on landing.
	/// </summary>
	private bool trippQueued = false;
	
	// used by dunk effect start
	public Transform head;
	/// <summary>
	/// Chooses the animation in Update. It is set by UpdateDirection, the Did* methods, the dunk
	/// coroutine and ApplyDie.
	/// </summary>
	private CharacterAnimState _characterState;
	public List<LayerMask> tripObjLayer;
	
	/// <summary>
	/// When true, UpdateDirection steers toward dunkKeyPosition instead of reading input.
	/// </summary>
	private bool isAlignToDunk = false;
	private Vector3 dunkKeyPosition;
	private AnimationClip dunkAnimation;
	private AnimationClip dunkIdleAnimation;
	
	/// <summary>
	/// ApplyDunking searches this by DunkType. Each group needs at least two entries in animations,
	/// and dunkAnimations[0] is the fallback.
	/// </summary>
	public DunkAnimationGroup[] dunkAnimations;
	private float dunkAnimationSpeed = 1.0f;
	private float dunkIdleAnimationSpeed = 1.0f;

	void Awake ()
	{	
		if (!_animation) {
			Debug.Log ("The character you would like to control doesn't have animations. Moving her might look weird.");
		}
			
		runMaxAnimationSpeed = initRunMaxAnimationSpeed;
		runSpeed = initRunSpeed;
		if (_animation) {
			minTrippTime += _animation[tripAnimation.name].length;
		}
		// Slides can repeat only after the slide clip finishes at 1.2× speed; a 1.2 s clip, for
		// example, gives 1.0 s.
		slideRepeatTime = slideAnimation.length / slideAnimationSpeed;
		
		if (_animation) {
			// Run and sprint share layer 1, and SyncLayer keeps their playback in step so the
			// sprint Blend in Update mixes matching phases.
			_animation[runAnimation.name].layer = 1;
			_animation[sprintAnimation.name].layer = 1;
			_animation.SyncLayer (1);
		}
		
		controller = (CharacterController)gameObject.GetComponent (typeof(CharacterController));
		level_controller = (LevelController)FindObjectOfType(typeof(LevelController));
		// Looked up once here; calls to collectible_controller are skipped when none is found.
		collectible_controller = (CollectibleController)FindObjectOfType(typeof(CollectibleController));
	}
	
	void Start(){
		
	}
	
	private bool hasSuperJump () {
		return superJumpCount > 0;
	}
	
	public bool hasFullSuperJumps () {
		// True only when the count equals maxSuperJumps (3).
		return superJumpCount == maxSuperJumps;		
	}
	
	void Update ()
	{		
		// While paused, nothing is read or moved, and button timestamps already taken keep ageing.
		if (IPausable.Pause)
			return;
		
		// Presses are only timestamped here. ApplyJumping and ApplySliding act on them within
		// jumpTimeout or slideTimeout, so a press made shortly before landing still counts.
		if (Input.GetButtonDown ("NormalJump") && isControllable ) {
			fromSuperJump = false;
			lastJumpButtonTime = Time.time;
		}
			
		// Super-jump presses are ignored when no charges are left. If both jump buttons are
		// pressed in one frame, the super jump wins because this check runs second.
		if (Input.GetButtonDown ("Jump") && isControllable && hasSuperJump() ) {
			fromSuperJump = true;
			lastJumpButtonTime = Time.time;
		}
		
		if (Input.GetButtonDown ("Slide") && isControllable ) {
			lastSlideButtonTime = Time.time;
		}

		Vector3 movement = Vector3.zero;
		// Gravity applies every frame, even on the ground, so the controller keeps pressing down
		// and CollidedBelow stays set; on the ground the fall starts again from zero.
		ApplyGravity ();
		
		// Tripping or dunking skips steering, jumping and sliding and stops forward speed at once,
		// while gravity still applies.
		if (!tripping) {
			if (!dunking) {
				ApplyRunMultiplier();
				UpdateDirection ();
				ApplyJumping ();
				ApplySliding ();
			}
			else {
				moveSpeed = 0;	
			}
		}
		else {
			moveSpeed = 0;
		}
		
		// Horizontal speed runs along moveDirection, which has unit length after UpdateDirection;
		// vertical speed comes from gravity and jumps. Both are per second, which is why the
		// result is scaled by deltaTime.
		movement = moveDirection * moveSpeed + new Vector3 (0, verticalSpeed, 0);
		movement *= Time.deltaTime;
		
		// The returned flags drive IsGrounded, so every grounded test before this line uses the
		// previous frame's move.
		collisionFlags = controller.Move (movement);
		
		// calculate running animation speed to feel as sliding but not down 
		outRunAnimSpeed = Mathf.Clamp(controller.velocity.magnitude, 0.0f, runMaxAnimationSpeed);
		// The branches are in priority order: jump, dunk, after-dunk idle and loss always win.
		// Otherwise near-zero velocity plays idle, except while tripping or falling from a hit.
		if (_animation) {
			if (_characterState == CharacterAnimState.Jumping) {
				_animation[currentJumpAnimation.name].speed = jumpAnimationSpeed;
				_animation[currentJumpAnimation.name].wrapMode = WrapMode.ClampForever;
				_animation.CrossFade (currentJumpAnimation.name, 0.2f, PlayMode.StopAll);
				
			}
			else if(_characterState == CharacterAnimState.Dunking) {
				_animation[dunkAnimation.name].speed = dunkAnimationSpeed;
				_animation[dunkAnimation.name].wrapMode = WrapMode.ClampForever;
				_animation.CrossFade (dunkAnimation.name, 0.01f, PlayMode.StopAll);
			}
			else if (_characterState == CharacterAnimState.AfterDunkIdle){
				_animation[dunkIdleAnimation.name].speed = dunkIdleAnimationSpeed;
				_animation[dunkIdleAnimation.name].wrapMode = WrapMode.Loop;
				_animation.CrossFade(dunkIdleAnimation.name, 0.2f, PlayMode.StopAll);	
			}
			else if(_characterState == CharacterAnimState.Loose) {
				_animation.CrossFade (looseAnimation.name, 0.2f, PlayMode.StopAll);
			}
			else if (controller.velocity.sqrMagnitude < 0.5 && _characterState != CharacterAnimState.TrippingHard  && _characterState != CharacterAnimState.HitFall) {
				_animation.CrossFade (idleAnimation.name, 0.2f , PlayMode.StopAll);
				// Standing still resets the speed ramp, so runSpeed goes back to 3.
				ResetRunMultiplier ();
			} else if (_characterState == CharacterAnimState.Running) {
				// Resetting the weight here makes the next switch to sprint blend in from zero.
				sprintWeightShift = 0.0f;
				_animation[runAnimation.name].speed = outRunAnimSpeed;
				_animation[runAnimation.name].weight = 1.0f;
				_animation.CrossFade (runAnimation.name, 0.2f, PlayMode.StopAll);
			} else if (_characterState == CharacterAnimState.Sprinting) {
				// The sprint clip speeds up with actual speed: an outRunAnimSpeed of 1.2 gives 1 +
				// 1.2 × 0.1 = 1.12.
				_animation[sprintAnimation.name].speed = 1.0f + (outRunAnimSpeed * 0.1f);
				// Sprint weight moves a fifth of the way to 1 each frame (0.2, 0.36, 0.488, ...),
				// and the run weight drops by the same amount.
				sprintWeightShift = Mathf.Lerp(sprintWeightShift, 1.0f, 0.2f);
				_animation[runAnimation.name].weight = 1.0f - sprintWeightShift;
				_animation.Blend (sprintAnimation.name, sprintWeightShift);
			} else if (_characterState == CharacterAnimState.TrippingHard) {
				_animation.CrossFade (tripAnimation.name, 0.2f, PlayMode.StopAll);
			} else if (_characterState == CharacterAnimState.HitFall) {
				_animation.CrossFade (hitFallAnimation.name, 0.2f, PlayMode.StopAll);
			} else if (_characterState == CharacterAnimState.Sliding) {
				_animation[slideAnimation.name].speed = slideAnimationSpeed;
				_animation[slideAnimation.name].wrapMode = WrapMode.ClampForever;
				_animation.CrossFade (slideAnimation.name, 0.2f, PlayMode.StopAll);
			} 
		}

		// On the ground the character faces moveDirection, or world +Z while dunking. In the air
		// it faces the horizontal part of this frame's movement, if there is any.
		if(IsGrounded()) {
			if (dunking) {
				transform.rotation = Quaternion.LookRotation(new Vector3(0,0,1));
			}
			// Rotate the character vertically & horizontally
			else if (moveDirection != Vector3.zero) {
				transform.rotation = Quaternion.LookRotation (moveDirection);
			}
		} else {
			Vector3 rotateMovement = movement;
			rotateMovement.y = 0;
			if (rotateMovement.sqrMagnitude > 0.001) {
				transform.rotation = Quaternion.LookRotation (rotateMovement);
			}
		} 
		
		// We are in jump
		if (IsGrounded ()) {
			// Landing ends the jump, and a trip queued during the jump is applied now.
			if (jumping) {
				jumping = false;
			}
			
			if (trippQueued) {
				trippQueued = false;
				DidTrip();
			}
		}
		
		// A recharge collected in the air takes effect only after landing and only if charges are
		// below the maximum; either way the queue is cleared.
		if (jumping == false) {
			if (superJumpQueued == true) {
				superJumpQueued  = false;
				if (superJumpCount < maxSuperJumps) {
					superJumpCount = maxSuperJumps;
				
					if (collectible_controller != null) {
						collectible_controller.CollectJump(superJumpCount);
					}
				}
				
			}
		}
	}
	
	/// <summary>
	/// Entry point for obstacle hits. A hit is ignored while already tripping or within
	/// minTrippTime of the last trip, deferred to landing during a jump, and otherwise applied at
	/// once.
	/// </summary>
	public void HitFromDynamicObject(){
		if (tripping) {
			return;
		}
		
		if ( (Time.time - lastTrippTime) < minTrippTime) {
			return;
		}
		
		if (jumping) {
			trippQueued = true;
		}
		else {
			DidTrip();
		}
	}
	
	/// <summary>
	/// Adds 0.01 to runSpeed and raises the animation speed cap by 0.01 × cap / runSpeed. The first
	/// call gives a cap of 1 + 0.01 × 1/3 ≈ 1.0033 and a runSpeed of 3.01. It stops once runSpeed
	/// passes topRunSpeed and does nothing while the character is not controllable.
	/// </summary>
	private void ApplyRunMultiplier(){
		if (isControllable == false) {
			return;
		}
		
		if (runSpeed > topRunSpeed) {
			return;
		}
		
		float multip = 0.0f; // used to multiply animation
		if(runSpeed < topRunSpeed){
			/*  calculate we multiply our current animation curve with multiplier value
			 *  to reach current speed. then we compare it with original multiplay
			 *  wee see how many times we multiplyed.
			 *  output is N (how many times we multiplyed to reach current speed)
			 */
			multip = runMaxAnimationSpeed / runSpeed;
			runMaxAnimationSpeed += (multiplier * multip);
		}
		runSpeed += multiplier;
 	}
	
	private void ResetRunMultiplier(){
		runMaxAnimationSpeed = initRunMaxAnimationSpeed;
		runSpeed = initRunSpeed;
	}
	
	/// <summary>
	/// Sets the clip, height and sound that DidJump uses, and bases the gap before the next jump on
	/// that clip's length.
	/// </summary>
	void ApplySuperJump ()
	{
		currentJumpAnimation = superJumpPoseAnimation;
		currentJumpHeight = superJumpHeight;
		jumpRepeatTime = currentJumpAnimation.length/jumpAnimationSpeed;
		jumpSound = AudioLabels.SUPER_JUMP;
	}
	
	void ApplyNormalJump ()
	{
		currentJumpAnimation = jumpPoseAnimation;
		currentJumpHeight = jumpHeight;
		jumpRepeatTime = currentJumpAnimation.length/jumpAnimationSpeed;
		jumpSound = AudioLabels.JUMP;
	}
	
	void UpdateDirection ()
	{
		Vector3 targetDirection = Vector3.zero;
		if (!isAlignToDunk) {
			Vector3 forward = Vector3.forward;
			// right comes out as (1, 0, 0), so horizontal input moves along world X and the
			// forward push along world Z.
			Vector3 right = new Vector3 (forward.z, 0, forward.x);
			
			float v = axisVPush; 
			float h = (isControllable == true) ? Input.GetAxisRaw ("Horizontal") : 0;	
	
			targetDirection = h * right + v * forward;
		}
		else {
			// While aligning, the target vector is the offset to the dunk point, so moveamount
			// below shrinks within 1 unit of it: at 0.5 units away, speed heads toward 0.5 ×
			// runSpeed.
			targetDirection = dunkKeyPosition - transform.position;
		}
			
		bool isGrounded = IsGrounded ();
		// Grounded controls - responsive
		if (isGrounded) {
			if (targetDirection != Vector3.zero) {
				// Turning is limited to 500°/s on the ground and 250°/s in the air; with zero
				// input the current direction is kept.
				moveDirection = Vector3.RotateTowards (moveDirection, targetDirection, rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 1000);
				moveDirection = moveDirection.normalized;
			}
		} else if(targetDirection != Vector3.zero) {
			moveDirection = Vector3.RotateTowards (moveDirection, targetDirection, rotateSpeed * 0.5f * Mathf.Deg2Rad * Time.deltaTime, 1000);
			moveDirection = moveDirection.normalized;
		}
		
		// moveSpeed closes speedSmoothing × deltaTime of the gap each frame, about a sixth at 60
		// fps. Input size is capped at 1, so diagonal input is no faster than runSpeed.
		float speedMulti = speedSmoothing * Time.deltaTime;
		float moveamount = Mathf.Min (targetDirection.magnitude, 1);
		moveamount *= runSpeed; 

		moveSpeed = Mathf.Lerp (moveSpeed, moveamount, speedMulti);
		
		// Run or sprint is chosen only while moving and not sliding, jumping or tripping;
		// otherwise _characterState keeps its value.
		if (sliding == false && jumping == false && tripping == false) {
			if (controller.velocity.sqrMagnitude >= 0.5) {
				if (runSpeed < (topRunSpeed * switchPaceMagnitude)) {
					_characterState = CharacterAnimState.Running;
				} else {
					_characterState = CharacterAnimState.Sprinting;
				}
			}
		}
		
	}

	void ApplyGravity ()
	{
		if (IsGrounded ()) {
			verticalSpeed = 0.0f;
		}
		verticalSpeed -= gravity * Time.deltaTime;
	}
	
	void ApplyJumping ()
	{
		// A new jump needs jumpRepeatTime to have passed since the last one, the character to be
		// grounded, and a press within the last jumpTimeout (0.15 s).
		if (lastJumpTime + jumpRepeatTime > Time.time) {
			return;
		}
		
		if (IsGrounded ()) {
			if (Time.time < lastJumpButtonTime + jumpTimeout) {
				DidJump ();
			}
		}
	}
	
	void ApplySliding() {
		// Works the same way as ApplyJumping, using slideRepeatTime and slideTimeout.
		if (lastSlideTime + slideRepeatTime > Time.time) {
			return;
		}
		
		if (IsGrounded ()) {
			if (Time.time < lastSlideButtonTime + slideTimeout) {
				DidSlide ();
			}
		}
	}
	
	void ApplyDunking(DunkType whichDunk) {
		float random;
		DunkAnimationGroup dunkGroup = null;
		
		foreach (DunkAnimationGroup group in dunkAnimations) {
			if (group.type == whichDunk) {
				dunkGroup = group;
				break;				
			}
		}
		
		// If no group has that type, the first animation of the first group is used.
		if (dunkGroup == null) {
			Debug.LogError("Something went wrong with the dunks oh no");
			dunkAnimation = dunkAnimations[0].animations[0].dunk;
			dunkIdleAnimation = dunkAnimations[0].animations[0].idleDunk;
			
		}
		else {
			// Range(0,9) with ints gives 0–8, so % 2 picks entry 0 for five of the values and
			// entry 1 for four.
			random = UnityEngine.Random.Range(0,9);
			random = random%2;
			dunkAnimation = dunkGroup.animations[(int) random].dunk;
			dunkIdleAnimation = dunkGroup.animations[(int) random].idleDunk;
		}
		DidDunk();
	}

	// applies jump ncessities
	void DidJump ()
	{
		// A super jump spends one charge and reports the new count before the jump parameters are
		// chosen.
		if (fromSuperJump) {
			superJumpCount--; // substract 1 from super jump
			
			if (collectible_controller != null) {
				collectible_controller.CollectJump(superJumpCount);
			}
			
			ApplySuperJump();
		}
		else {
			ApplyNormalJump();
		}
		
		verticalSpeed = CalculateJumpVerticalSpeed(currentJumpHeight);
		// jumping stays true until a later grounded check in Update clears it.
		jumping = true;
		lastJumpTime = Time.time;
		lastJumpButtonTime = -10.0f;
		
		if (_animation) {
			// Rewinding the clip makes the CrossFade in Update play it from the start.
			_animation[currentJumpAnimation.name].time = 0;
		}
		SendMessage("PlayAudioOneShotGlobal", jumpSound, SendMessageOptions.DontRequireReceiver);
		_characterState = CharacterAnimState.Jumping;
	}
	
	// applies run ncessities after doing sliding
	void DidSlide ()
	{
		sliding  = true;
		lastSlideTime = Time.time;
		lastSlideButtonTime = -10.0f;
		
		if (_animation) {
			_animation[slideAnimation.name].time = 0;
		}
		SendMessage("PlayAudioOneShotGlobal", AudioLabels.SLIDE, SendMessageOptions.DontRequireReceiver);
		_characterState = CharacterAnimState.Sliding;
		// sliding blocks run and sprint state changes until RecoverFromSlide clears it, 0.3 s
		// before the clip ends.
		StartCoroutine("RecoverFromSlide");
	}
	
	void DidDunk ()
	{

		dunking = true;

		// Snaps the character onto the dunk point at its current height and turns it toward +Z.
		// While dunking, Update then holds speed at zero and skips steering.
		dunkKeyPosition.y = transform.position.y;
		transform.position = dunkKeyPosition;
		transform.rotation = Quaternion.LookRotation(Vector3.forward);
		
		_characterState = CharacterAnimState.Dunking;

		// RecoverFromDunk switches to the idle pose when the clip ends; InitRecoverTime starts the
		// win 3 s before that.
		StartCoroutine("RecoverFromDunk");
		StartCoroutine("InitRecoverTime");
	}
	
	//호출 되었다면, 정장 run activity를 다시 시작해야됨.
	void DidTrip ()
	{
		// Resets the speed ramp and costs one life; what happens next depends on how many lives
		// remain.
		tripping = true;
		lastTrippTime = Time.time;
		ResetRunMultiplier ();
		
		// subtract one live
		MasterController.Lives--;
		if(MasterController.Lives > 0){
			// play random ouch sound
			SendMessage("PlayAudioOneShotGlobal", AudioLabels.CHAR_OUCH, SendMessageOptions.DontRequireReceiver);
			// On dropping to exactly one life, an announcement is picked from Range(0,10): even
			// values (five of ten) give careful, odd values give watchout.
			if(MasterController.Lives == 1){
				int random = UnityEngine.Random.Range(0,10);
				if(random%2 == 0){
					level_controller.AnnounceCareful(AnnonceDecalType.careful);
				}
				else {
					level_controller.AnnounceCareful(AnnonceDecalType.watchout);
				}
			}
			if (_animation) {
				_animation[tripAnimation.name].time = 0;
			}
			_characterState = CharacterAnimState.TrippingHard;
			StartCoroutine("RecoverFromTrip");
		}
		else {
			// Last life lost: time slows to half speed over 0.5 s, input and forward push stop,
			// the carried ball is hidden, and a physics ball is spawned in its place and pushed
			// along the character's forward at 0.6.
			SendMessage("PlayAudioOneShotGlobal", AudioLabels.CHAR_OUCH_END, SendMessageOptions.DontRequireReceiver);
			StartCoroutine(FadeTime(0.5f,0.5f));
			StopController();
			basketSwitch.HideBall();
			Vector3 position = basketSwitch.transform.position;
			Quaternion rotation = basketSwitch.transform.rotation;
			GameObject basketball = (GameObject) Instantiate(rbOffBasketball, position, rotation);
			
			Rigidbody ballRigidbody = basketball.collider.rigidbody;
			if ( ballRigidbody != null && !ballRigidbody.isKinematic) {
				ballRigidbody.velocity = controller.transform.forward * 0.6f;
			}
			
			if (_animation) {
				_animation[hitFallAnimation.name].time = 0;
			}
			_characterState = CharacterAnimState.HitFall;
			// DieFromTrip finishes the loss once the hit-fall clip has played.
			StartCoroutine("DieFromTrip");
		}

	}
	
	// 텀을 가진 후 Running Action 다시 활성화
	IEnumerator RecoverFromTrip ()
	{		
		// Control returns 0.3 s before the trip clip ends.
		yield return new WaitForSeconds (tripAnimation.length - 0.3f);
		tripping = false;
	}
	
	IEnumerator DieFromTrip ()
	{		
		// Restores normal time and reports the loss through ApplyDie.
		yield return new WaitForSeconds (hitFallAnimation.length - 0.3f);
		StartCoroutine(FadeTime(1f,0.5f));
		ApplyDie();
	}
	
	IEnumerator RecoverFromSlide ()
	{
		yield return new WaitForSeconds (slideAnimation.length - 0.3f);
		sliding = false;
	}
	
	IEnumerator RecoverFromDunk () 
	{
		yield return new WaitForSeconds(dunkAnimation.length);
		_characterState = CharacterAnimState.AfterDunkIdle;	
	}
	
	IEnumerator InitRecoverTime ()
	{
		// The win starts 3 s before the dunk clip ends, with time faded back to normal.
		yield return new WaitForSeconds(dunkAnimation.length - 3.0f);
		StartCoroutine(FadeTime(1f,0.5f));
		level_controller.WinLevel(3f);
	}
	
	/// <summary>
	/// Each frame moves the current time scale toward aValue by t, where t grows by deltaTime /
	/// aTime. Because deltaTime is itself scaled, a fade runs longer in real time while time is
	/// slowed. Lerping from the value already changed makes the approach speed up.
	/// </summary>
	IEnumerator FadeTime (float aValue, float aTime) {
		float timeScale = Time.timeScale;
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime) {
			timeScale = Mathf.Lerp(timeScale, aValue, t);
			Time.timeScale = timeScale;
			yield return null;
		}
	}
	
	// hedefe göre bir jump hızı oluşturuyor, gravity reaction için önemli
	float CalculateJumpVerticalSpeed (float targetJumpHeight)
	{
		// Launch speed that reaches the target height under gravity 20: a normal jump of 1.3 gives
		// √52 ≈ 7.2, and a super jump of 2.5 gives √100 = 10.
		return Mathf.Sqrt (2 * targetJumpHeight * gravity);
	}
	
	bool IsGrounded ()
	{
		return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}
		
	public void StopController ()
	{
		// With no push and no input, targetDirection is zero, so moveSpeed eases down to 0 and the
		// speed ramp freezes.
		isControllable = false;
		axisVPush = 0f;
	}
	
	public void ResumeController ()
	{
		// Only turns input back on; axisVPush keeps whatever value StopController or AutoRun left
		// it at.
		isControllable = true;
	}
	
	public void AutoRun ()
	{
		// Forward push is restored, but horizontal input is ignored and the speed ramp stays where
		// it was.
		isControllable = false;
		axisVPush = initAxisVPush;
	}
	
	public void AutoAlignForDunk (Vector3 targetPosition)
	{
		// Hands steering to the dunk-point branch of UpdateDirection until DunkNow snaps the
		// character into place.
		isControllable = false;
		dunkKeyPosition = targetPosition;
		isAlignToDunk = true;
		level_controller.IsPrealigningForDunk();
	}
	
	public void DunkNow (DunkType whichDunk)
	{
		ApplyDunking(whichDunk);
		level_controller.IsDunkingNow();
	}
	
	public void RechargeJump () {
		// On the ground, charges are topped up to maxSuperJumps at once and reported. In the air,
		// the recharge waits in superJumpQueued until landing.
		if (IsGrounded()) {
			if (superJumpCount < maxSuperJumps) {
				superJumpCount = maxSuperJumps;
				
				if (collectible_controller != null) {
					collectible_controller.CollectJump(superJumpCount);
				}
			}
		}
		else {
			superJumpQueued = true;
		}
	}
	
	void ApplyDie ()
	{
		// Ends the run: time returns to normal, the loss is reported to the level, and the Loose
		// animation takes priority in Update.
		StartCoroutine(FadeTime(1f,0.5f));
		level_controller.LooseLevel();
		_characterState = CharacterAnimState.Loose;
		
	}
}
