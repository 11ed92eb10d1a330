/*
 * Lowers the quality level when the frame rate stays low. Each frame under minFrameRate counts up,
 * and any faster frame resets the count. More than switchThreshold slow frames in a row drop one
 * level, down to level 0.
 */
using UnityEngine;

public class QualityAutomater : MonoBehaviour 
{
	public double maxFrameRate;
	public double minFrameRate;
	
	public int switchThreshold;

	string[] qualityNames;
	
	int upCounter;
	int downCounter;
	
	void Awake()
	{
		qualityNames = QualitySettings.names;
	}//Awake
	
	void Update()
	{
		if ( ( 1 / Time.smoothDeltaTime ) < minFrameRate )
		{
			downCounter += 1;
			if ( downCounter > switchThreshold && QualitySettings.GetQualityLevel() > 0 )
			{
				QualitySettings.DecreaseLevel();
				Debug.Log("Decrerase quality Level: "+qualityNames[QualitySettings.GetQualityLevel()]);
				
				// Starting at -3 makes the next drop need three more slow frames than the first.
				downCounter = -3;
			}
		
		}
		else
		{
			downCounter = 0;
		}
		
	}//Update
	
}//QualityAutomater
