/*
 * Player-only trigger that fires once and starts the challenge or the dunk, chosen by its object
 * name.
 */
using UnityEngine;

public class DunkSystemtrigger : MonoBehaviour {
	
	public DunkSystemController controller;
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			collider.enabled = false;
			if(gameObject.name == "DunkPreKeyPosition"){
				controller.AlignForDunk();
			}
			else if(gameObject.name == "DunkKeyPosition"){
				controller.DunkNow();
			}
		}
	}
	
}
