/*
 * Pickup that acts only once: it recharges the runner's super jumps through RechargeJump, plays
 * the power-up sound and destroys itself.
 */
using UnityEngine;

public class CollectibleRun : MonoBehaviour {
	
	private RunnerController character_controller;
	private bool open = true;
	
	void Start () {
		character_controller = (RunnerController) FindObjectOfType(typeof(RunnerController));
	}
	
	public void RegisterPickup()
	{
		if(open){
			open = false;
			character_controller.RechargeJump();	
			SendMessage("PlayAudioOneShotGlobal", AudioLabels.POWERUP_COLLECTED, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
}
