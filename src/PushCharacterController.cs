/*
 * Pushes rigidbodies the CharacterController walks into. A hit on a non-kinematic body in one of
 * pushLayers gives it a velocity away from the character plus the character's own velocity. The
 * body's BlockLife, if any, starts its removal, and HitFromDynamicObject is sent to this object.
 */
using UnityEngine;
using System.Collections.Generic;

//THIS SHOULD BE ADDED TO CHARACTER CONTROLLER
public class PushCharacterController : MonoBehaviour {
	public List<LayerMask> pushLayers;
	private CharacterController controller;
	public float pushPower = 0.5f;

	// Use this for initialization
	void Start () {
		controller = (CharacterController) gameObject.GetComponent(typeof(CharacterController));
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit){
		
		Rigidbody body = hit.collider.attachedRigidbody;
		if (body == null || body.isKinematic){
			return;
		}
			
		int bodyLayerMask = 1 << body.gameObject.layer;
		if (!IsPushable(bodyLayerMask)){
			return;
		}
			
		// Hits while moving steeply downward, as when landing on top, don't push.
		if (hit.moveDirection.y < -0.3){
			return;
		}
			
		Vector3 dir = (hit.collider.transform.position - transform.position).normalized;
		body.velocity = dir * pushPower + controller.velocity;
		
		BlockLife life = (BlockLife) body.gameObject.GetComponent(typeof(BlockLife));
		if(life){
			life.AfterHitRemove();
		}
		
		SendMessage("HitFromDynamicObject", SendMessageOptions.DontRequireReceiver);
		
	}
	
	private bool IsPushable (int layerValue) {
	    bool isPushable = false;
	    foreach (LayerMask layer in pushLayers) {
	        // Each mask must equal the single-layer bit: layer 8 gives 256, and a mask holding two
	        // layers never matches.
	        if (layer.value == layerValue) { 
	            isPushable = true; 
	        }
	    }
        return isPushable;
	}
	
	
	
}
