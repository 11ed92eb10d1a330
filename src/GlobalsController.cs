/*
 * Picks where content loads from: in a web player build, or when forceSandboxLoad is ticked, Start
 * appends gameVersion and a slash to the static server base and clears loadMethodLocal; everywhere
 * else the local default stays.
 */
using UnityEngine;

public class GlobalsController : MonoBehaviour 
{
	public bool forceSandboxLoad;
	
	public string gameVersion=string.Empty;
	
	//unchangeables
	static public string abServerURL = "http://cdn.gamestudio.example/games/race-to-the-hoop/";
	static public string aaGameID = "YOUR_GAME_ID";
	
	static public bool loadMethodLocal=true;
	
	// Use this for initialization
	void Start ()
	{
		if ( Application.platform == RuntimePlatform.WindowsWebPlayer ||
			Application.platform == RuntimePlatform.OSXWebPlayer || forceSandboxLoad )
		{
			abServerURL=abServerURL+gameVersion+"/";
			loadMethodLocal=false;
		}
		else
		{
			Debug.Log("Globals: Active Server Not Allowed in Editor Mode, defaulting to localLoad");
		}
	}//Start

}
