/*
 * Does the same push for collisions on this head collider, with no check on direction. The body
 * gets a velocity away from the head plus the main controller's velocity, its BlockLife removal
 * starts, and the runner is told of the hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class PushHead : MonoBehaviour {
	public List<LayerMask> pushLayers;
	public CharacterController mainCollider_controller;
	public RunnerController runner_controller;
	public float pushPower = 0.5f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter(Collision collision){
		Rigidbody body = collision.collider.attachedRigidbody;
		if (body == null || body.isKinematic){
			return;
		}
		
		// 1 << layer is the mask of just that layer, so a pushLayers entry matches only if it
		// holds exactly that one layer.
		int bodyLayerMask = 1 << body.gameObject.layer;
		if (!IsPushable(bodyLayerMask)){
			return;
		}
		
		Vector3 dir = (collision.collider.transform.position - transform.position).normalized;
		body.velocity = dir * pushPower + mainCollider_controller.velocity;
		
		BlockLife life = (BlockLife) body.gameObject.GetComponent(typeof(BlockLife));
		if(life){
			life.AfterHitRemove();
		}
		
		runner_controller.HitFromDynamicObject();
	}
	
	
	private bool IsPushable (int layerValue) {
	    bool isPushable = false;
	    foreach (LayerMask layer in pushLayers) {
	        if (layer.value == layerValue) { 
	            isPushable = true; 
	        }
	    }
        return isPushable;
	}
}
