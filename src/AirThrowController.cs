/*
 * Plays a jump-in at 2.5x speed while facing the character passed to Init. It then throws a real
 * block from the dummy's pose, plays the jump-out and destroys itself. Init must run before the
 * first Update, because Update reads mainChar while isLooking starts true.
 */
using UnityEngine;
using System.Collections;

public class AirThrowController : MonoBehaviour {
	public GameObject block_prefab;
	GameObject block;
	
	public MeshRenderer dummyBlock;
	
	public AnimationClip jumpIn;
	public AnimationClip jumpOut;
	
	GameObject mainChar;
	
	bool isLooking = true;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void Init(GameObject _mainCharacter) {
			
		mainChar = _mainCharacter;
		
		animation[jumpIn.name].speed = 2.5f;		
		animation.Play(jumpIn.name);
		
		StartCoroutine("WaitToJumpOut");		
	}
	
	IEnumerator WaitToJumpOut() {
		
		// Clip length divided by the playback speed set in Init: a 1.0s jumpIn ends after 0.4s.
		yield return new WaitForSeconds(jumpIn.length / 2.5f);
		
		block = Instantiate(block_prefab, dummyBlock.transform.position, dummyBlock.transform.rotation) as GameObject;
		dummyBlock.enabled = false;
		
		Rigidbody blockRB = (Rigidbody)block.GetComponent(typeof(Rigidbody));
		blockRB.AddForce(transform.forward * 1000.0f);
		
		isLooking = false;
		animation.Play(jumpOut.name);
		
		StartCoroutine("WaitToDestroy");
	}
	
	IEnumerator WaitToDestroy() {
		
		yield return new WaitForSeconds(jumpOut.length + 0.2f);
		
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isLooking) {
			transform.LookAt(mainChar.transform);
		}
	}
}
