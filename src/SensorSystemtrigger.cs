using UnityEngine;

public class SensorSystemtrigger : MonoBehaviour {
	
	public SensorController controller;
	
	/// <summary>
	/// Disabling the collider makes each trigger fire once. Which phase runs depends on the
	/// GameObject's exact name.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			collider.enabled = false;
			if(gameObject.name == "SensorSetUpPosition"){
				controller.Sensor_SetUp();
			}
			else if(gameObject.name == "SensorContinuePosition"){
				controller.Sensor_Continue();
			}
		}
	}
	
}
