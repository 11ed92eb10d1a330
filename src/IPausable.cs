using UnityEngine;

public class IPausable : MonoBehaviour
{
	/// <summary>
	/// Other scripts set this flag; Update applies it to Time.timeScale once per change.
	/// </summary>
	public static bool Pause =false;
	private bool PauseProcessed;
	
	// Use this for initialization
	void Start ()
	{
	}
	//Start
	
	// Update is called once per frame
	void Update ()
	{
		if ( Pause && !PauseProcessed )
		{
			PauseGame();
		}
		else if ( !Pause && PauseProcessed )
		{
			ResumeGame();	
		}
	}
	//Update
	
	void PauseGame()
	{
		// A time scale of zero also halts WaitForSeconds coroutines, so level timers freeze while
		// paused.
		Time.timeScale = 0f;
		PauseProcessed = true;
	}
	//PauseGame
	
	void ResumeGame()
	{
		Time.timeScale = 1f;
		PauseProcessed = false;
	}
	//ResumeGame

}
