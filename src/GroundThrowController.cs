/*
 * Plays a ground enemy's throw. Init starts the jump-in animation and the hole pop-up. At the end
 * of jump-in, a block is spawned at the dummy block and pushed forward, then jump-out plays and
 * the object destroys itself. Until the throw, it turns to face the character set by Init, which
 * must run before the first Update.
 */
using UnityEngine;
using System.Collections;

public class GroundThrowController : MonoBehaviour {
	
	private GameObject mainChar;
	public GameObject block_prefab;
	private GameObject block;
	public MeshRenderer dummyBlock;
	public AnimationClip jumpIn;
	public AnimationClip jumpOut;
	
	private bool isLooking = true;
	
	public EnemyHole hole_controller;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void Init(GameObject _mainCharacter){
		mainChar = _mainCharacter;
		
		//STARTING JUMP IN ANIMATION
		animation[jumpIn.name].speed = 2;
		animation.Play(jumpIn.name);
		
		StartCoroutine("WaitToJumpOut");
		
		hole_controller.PopUp(.9f,0,true, true);
	}
	
	IEnumerator WaitToJumpOut(){
		// At speed 2, half the clip length covers the whole jump-in clip.
		yield return new WaitForSeconds(jumpIn.length/2);
		
		block = (GameObject) Instantiate(block_prefab, dummyBlock.transform.position, dummyBlock.transform.rotation);
		dummyBlock.enabled = false;
		
		Rigidbody blockRB = (Rigidbody) block.GetComponent(typeof(Rigidbody));
		
		blockRB.AddForce(transform.forward * 1000);
		
		isLooking = false;
		//STARTING JUMP OUT ANIMATION
		animation[jumpOut.name].speed = 2;
		animation.Play(jumpOut.name);
		StartCoroutine("WaitToDestroy");
	}
	
	IEnumerator WaitToDestroy(){
		yield return new WaitForSeconds(jumpOut.length+.2f);
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isLooking){
			Vector3 point = mainChar.transform.position;
			point.y = transform.position.y;
			transform.LookAt(point);
		}
		
	}
}
