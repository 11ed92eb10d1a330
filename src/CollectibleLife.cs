/*
 * Extra-life pickup whose RegisterPickup acts once: it adds a life, tells the
 * CollectibleController if one exists, plays the power-up sound and destroys itself.
 */
using UnityEngine;

public class CollectibleLife : MonoBehaviour {
    private CollectibleController collectibleController;
	private bool open = true;
	// Use this for initialization
	void Start () {
        collectibleController = (CollectibleController) FindObjectOfType(typeof(CollectibleController));		
	}
	
	public void RegisterPickup () {
		if (open) {
			open = false;
			if (collectibleController != null) {
				collectibleController.CollectLife();
			}
			MasterController.Lives++;
			SendMessage("PlayAudioOneShotGlobal", AudioLabels.POWERUP_COLLECTED, SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}
	}
}
