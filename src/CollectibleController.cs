using UnityEngine;
using JsonFx.Json;

public class CollectibleController : MonoBehaviour {
			
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public GUIController gui_controller;
    public ScoreController score_controller;
	
	
	//SuperJump collect callback
	public void CollectJump (int superJumpCount) {
		
        score_controller.RegisterJumpCollectStatus(superJumpCount);
		
	}

	public void CollectCoin () {
		//Start Coin collection logic
        score_controller.RegisterCoinCollect();		
	}
	
	/// <summary>
	/// Only plays the animation; the life itself is added by CollectibleLife.
	/// </summary>
	public void CollectLife () {
		gui_controller.GUIAddLifeAnimation();
	}
	
}
