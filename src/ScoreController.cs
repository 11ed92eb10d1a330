/*
 * Tracks per-level and running scores and pushes them to the GUI, a cookie and an arena points
 * service. Start waits for the cookie store to load and reads the saved best total.
 * CalculateLevelScore folds stars, coins and leftover jumps into the running total, and may raise
 * and save the best; UndoTotalScore reverses that step and restores the lives recorded by
 * RecordInitLevelLives. The number of levels that raised the best sets the points
 * RecordsAAPointsToServer sends.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class ScoreController : MonoBehaviour {

	public GUIController gui_controller;
	public CookieManager cookie_controller;
	public ArenaAPIController aa_controller;

	#region DATA SAVED

	[HideInInspector] public int levelDunkClassStars;
	public int levelDunkClassValue;
	[HideInInspector] public int levelDunkClassValueTot;

	[HideInInspector] public int levelCoins;
	public int levelCoinsValue;
	[HideInInspector] public int levelCoinsValueTot;

	[HideInInspector] public int jumpsLeft;
	public int jumpsLeftValue;
	[HideInInspector] public int jumpsLeftValueTot;

	[HideInInspector] public int currentTotalScore;

	[HideInInspector] public int highestTotalScore;

	[HideInInspector] public int levelEndScore;
	[HideInInspector] public bool newHighScore;

	private int lastScoreDifference;

	/// <summary>
	/// RegisterSent shows this value, so it only holds the sent amount after SendAPIPoints ran with
	/// the arena enabled.
	/// </summary>
	private float finalAAPoints;
	public float aaPointsPerLevel;
	/// <summary>
	/// Counts levels whose result raised the best total; CalculateLevelScore increments it and
	/// UndoTotalScore decrements it.
	/// </summary>
	private float aaLevelCount;
	private int initLevelLives;

	#endregion

	private DunkType levelDunkType = DunkType.None;

	// Use this for initialization
	void Start () {
	  StartCoroutine(InitLevelScoreInfoData());
  }

  private IEnumerator InitLevelScoreInfoData()
  {
    // Polls every 0.1 s, so nothing below runs until the cookie store reports loaded.
    while (!cookie_controller.loaded)
      yield return new WaitForSeconds(0.1f);

    if (cookie_controller.cookieEnabled)
    {
      string stringCookie = cookie_controller.GetCookie(CookieManager.infocookiename, true);

      if (stringCookie.Length > 0)
      {
        // The saved value has the form x-<score> as written by SaveProgressCookie; only the part
        // after the dash is read.
        string[] levelCookieInfo = stringCookie.Split('-');

        if (levelCookieInfo.Length == 2)
        {
          bool isInt = int.TryParse(levelCookieInfo[1], out highestTotalScore);
          
          if (!isInt)
          {
            highestTotalScore = 0;
            Debug.LogError("Cookie Score Is Not Parseable!!: " + stringCookie);
          }

          // A zero best, including the one ResetScores writes, keeps the high-score display
          // hidden.
          if (highestTotalScore > 0) {
            gui_controller.GUIShowHighScores(highestTotalScore);
          }

        }
        else
        {
          Debug.LogError("Cookie Info Malformed!!: " + stringCookie);
        }
      }
      else
      {
        Debug.LogError("Cookie Info Not Found!!: ");
      }
    }
  }
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RegisterCoinCollect ()
	{
		levelCoins++;
		gui_controller.GUIAddCoin(levelCoins);
	}

	public void RegisterJumpCollectStatus (int currJumpsUnused)
	{
		jumpsLeft = currJumpsUnused;
		gui_controller.GUISetJumpBar(jumpsLeft);
	}
	
	public void RegisterDunkType (DunkType dunkType)
	{
		levelDunkType = dunkType;
		// Holds the raw enum value here; CalculateLevelScore later overwrites it with that value
		// plus one.
		levelDunkClassStars = (int)levelDunkType;
	}
	
	public void ClearPreviousLevelScores ()
	{
		levelDunkType = DunkType.None;
		levelDunkClassStars = 0;

		levelCoins = 0;

		levelEndScore = 0;

		newHighScore = false;

		// Reset gui
		gui_controller.GUIAddCoin(levelCoins);
		jumpsLeft = 0;
		gui_controller.GUISetJumpBar(jumpsLeft);
	}

	public string FormatScore (int val)
	{
		// The format "#,0" adds group separators and always prints at least one digit, so 0 shows
		// as 0.
		return val.ToString("#,0", new CultureInfo(string.Empty));
	}
	
	public void CalculateLevelScore ()
	{
		// Example: a dunk type with value 2 gives 3 stars; with levelDunkClassValue 100, 4 coins
		// at 10 and 2 jumps at 5, levelEndScore is 300+40+10 = 350.
		levelDunkClassStars = (int)levelDunkType+1;

		levelDunkClassValueTot = levelDunkClassStars*levelDunkClassValue;
		levelCoinsValueTot = levelCoins*levelCoinsValue;
		jumpsLeftValueTot = jumpsLeft*jumpsLeftValue;

		levelEndScore = levelDunkClassValueTot+levelCoinsValueTot+jumpsLeftValueTot;
		currentTotalScore += levelEndScore;

		gui_controller.GUISetScore(FormatScore(currentTotalScore));

		if (highestTotalScore < currentTotalScore)
		{
			// Kept so that UndoTotalScore can lower the best back to what it was before this
			// level.
			lastScoreDifference = currentTotalScore-highestTotalScore;
			highestTotalScore = currentTotalScore;
			newHighScore = true;

			SaveProgressCookie();

			aaLevelCount ++;
		}
	}

	// Used to revert last action. In this game level dies before passing it, so
	// this is necesary.
	public void UndoTotalScore()
	{
		// Relies on CalculateLevelScore having run for this level, with ClearPreviousLevelScores
		// not having zeroed levelEndScore and newHighScore since.
		currentTotalScore -= levelEndScore;
		gui_controller.GUISetScore(FormatScore(currentTotalScore));
		MasterController.Lives = initLevelLives;
		if (newHighScore)
		{
			highestTotalScore -= lastScoreDifference;
			SaveProgressCookie();

			aaLevelCount --;
		}
	}

	public void RestartAllScores ()
	{
		// Clears the running total and level tallies but keeps highestTotalScore; only ResetScores
		// clears that.
		aaLevelCount = 0f;
		finalAAPoints = 0f;

		currentTotalScore = 0;
		
		levelDunkClassStars = 0;
		levelDunkClassValueTot = 0;
		
		levelCoinsValueTot = 0;
		levelCoins = 0;
		
		jumpsLeftValueTot = 0;
		jumpsLeft = 0;

		levelEndScore = 0;
	}

  public void ResetScores()
  {
    highestTotalScore = 0;
    // Writes the same x-<score> form that SaveProgressCookie uses, with a score of 0.
    string savedscorevalue = "x" + "-" + "0" ;
    cookie_controller.SetCookie(CookieManager.infocookiename, savedscorevalue);
    gui_controller.GUIHideHighScores();
  }

	public void RecordInitLevelLives ()
	{
		initLevelLives = MasterController.Lives;
	}

  public void SaveProgressCookie()
  {
    Debug.Log("SETTING COOKIE");
    if (cookie_controller.cookieEnabled) 
    { 
      string savedscorevalue = "x" + "-" + highestTotalScore.ToString() ;
      cookie_controller.SetCookie(CookieManager.infocookiename, savedscorevalue);
    }
  }
	
	public void RecordsAAPointsToServer ()
	{
		SendAPIPoints();
	}
	
	private void SendAPIPoints ()
	{
		Debug.Log("SENDING AA POINTS:  " + aaPointsPerLevel*aaLevelCount);
		
		if (aa_controller.arenaEnabled)
			
		{
			// Points are aaPointsPerLevel times the number of levels that raised the best; for
			// example, 5 per level over 3 levels gives 15.
			finalAAPoints = aaPointsPerLevel*aaLevelCount;
			aa_controller.SendLevelPoints(finalAAPoints);
		}
	}

	public void RegisterSent(bool resp)
	{
		if (resp)
		{
			Debug.Log("AA Points Sent Successfully");
      gui_controller.GUIAAPointsGranted(finalAAPoints);
		}
		else
		{
			Debug.LogError("AA Points Not Sent");
		}
	}
}
