/*
 * Sends a level score to the web page that hosts the game. Start sets arenaEnabled only on the
 * Windows or OS X web player. SendLevelPoints writes the game id, the rounded score and this
 * object's name and reply method to JSON, then calls the page's awardPoints function. AACallback
 * reads the reply's status and passes success or failure to the ScoreController.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class AAResponse {
	public string status { get; set; }
}

public class ArenaAPIController : MonoBehaviour {
	
	[HideInInspector]
	public bool arenaEnabled;
    public ScoreController score_controller;
		
	void Start () {
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) {
			arenaEnabled = true;
		} else {
			Debug.Log("AA Point System Disabled: Amazing Arena is not functional in Editor Mode!!");
			arenaEnabled = false;
		}
	}
	
	void Update () {
	}
	
	public void SendLevelPoints (float points) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("actionid", GlobalsController.aaGameID);
		// The score is rounded to a whole number, so 99.6 is sent as "100".
		parameters.Add("score", Mathf.RoundToInt(points).ToString());
		parameters.Add("receiver", gameObject.name);
		parameters.Add("callback", "AACallback");
		parameters.Add("requireResponse", "true");
		
		string JSONString = JsonWriter.Serialize(parameters);		
		Application.ExternalCall("awardPoints", "unity", JSONString);		
	}
	
	public void AACallback (string data) {
		AAResponse response = JsonReader.Deserialize<AAResponse>(data);
		// Only the status "savedpoints" counts as sent; any other status reports failure.
		if (response.status == "savedpoints") {
			score_controller.RegisterSent(true);
		} else {
			score_controller.RegisterSent(false);
		}
				
	}	
}
