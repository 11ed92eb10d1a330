/*
 * Coin pickup: when a Player-tagged object touches it, it turns off its collider, reports the coin
 * to the scene's CollectibleController and destroys itself.
 */
using UnityEngine;

public class Collectible : MonoBehaviour {
	private CollectibleController collectibleController;
	
	void Start () {
		collectibleController = (CollectibleController) FindObjectOfType(typeof(CollectibleController));
	}
	
	void OnTriggerEnter(Collider other) {		
		if (other.gameObject.tag != "Player") {
			return;
		}
		else {
			collider.enabled = false;
			collectibleController.CollectCoin();
			Destroy(gameObject);
		}

	}
}
