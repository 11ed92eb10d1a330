/*
 * On first contact with a Player-tagged collider, disables its own trigger and activates its zone.
 */
using UnityEngine;

public class Activator : MonoBehaviour {
	
	public ThrowSystemController system_controller;
	public ZoneNumber zoneNumber;
	
	void OnTriggerEnter(Collider other) {
		
		if(other.tag == "Player") {
		
			collider.enabled = false;
			system_controller.ActivateZone(zoneNumber);
		}
	}
}
