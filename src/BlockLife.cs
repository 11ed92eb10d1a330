/*
 * Removes a block after a delay, either from Start when autoRemove is set or after a hit. Remove
 * stops the block's physics, disables its collider and toggles its renderers on a repeating timer
 * until it destroys the object. AfterHitRemove cancels the auto-removal timer and starts the
 * shorter after-hit one. The isFlickering flag lets that happen only once, and Remove also sets
 * it, so a hit arriving after removal has begun starts no second timer.
 */
using UnityEngine;
using System.Collections;

public class BlockLife : MonoBehaviour {
	
	
	public bool autoRemove;
	private float lifeTime = 2f;
	private float afterHitLifeTime = 1f;
	private float deltaRemove = 0.1f;
	
	
	public Renderer blockRnd;
	public Renderer iconRenderer;
	
	private float flickCount = 0;
	private float flickNumber = 5;
	private bool rendered = true;
	private bool isFlickering = false;
	
	// Use this for initialization
	void Start () {
		if(autoRemove){
			StartCoroutine("AutoInitRemove");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void AfterHitRemove(){
		if(!isFlickering){
			isFlickering = true;
			StopCoroutine("AutoInitRemove");
			StartCoroutine("InitRemove");
		}
	}
	
	IEnumerator InitRemove(){
		yield return new WaitForSeconds(afterHitLifeTime);
		
		Remove();
	}
	
	IEnumerator AutoInitRemove(){
		yield return new WaitForSeconds(lifeTime);
		
		Remove();
	}
	
	public void Remove(){
		
		isFlickering = true;
		
		if(rigidbody){
			rigidbody.velocity = Vector3.zero;
			rigidbody.useGravity = false;
			rigidbody.angularVelocity = Vector3.zero;
		}
		
		if(collider){
			collider.enabled = false;
		}
		
		StartCoroutine("Flick");
	}
	
	
	IEnumerator Flick(){
		yield return new WaitForSeconds(deltaRemove);
		flickCount++;
		Reflick();
	}
	
	void Reflick(){
		
		
		
		rendered = !rendered;
		if(iconRenderer){
			iconRenderer.enabled = rendered;
		}
		blockRnd.enabled = rendered;
		
		
		// flickCount rises before each toggle, so with flickNumber 5 there are six toggles, 0.1 s
		// apart, before the object is destroyed.
		if(flickCount > flickNumber){
			StopAllCoroutines();
			Destroy(gameObject);
		}else{
			StartCoroutine("Flick");
		}
	}
}
