/*
 * Trigger that forwards Player or PlayerHead contacts to its CollectibleRun once by turning its
 * collider off.
 */
using UnityEngine;

public class CollectibleRunTrigger : MonoBehaviour {
	
	public CollectibleRun colRun;
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerHead" ) {
			collider.enabled = false;
			colRun.RegisterPickup ();
		}
	}

}
