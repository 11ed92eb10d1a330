/*
 * Trigger that passes Player or PlayerHead contacts to its CollectibleLife, turning its own
 * collider off first.
 */
using UnityEngine;

public class CollectibleLifeTrigger : MonoBehaviour {
	
	public CollectibleLife colLife;
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerHead" ) {
			collider.enabled = false;
			colLife.RegisterPickup ();
		}
	}

}
