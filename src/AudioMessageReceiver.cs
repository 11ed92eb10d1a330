using UnityEngine;

/// <summary>
/// Hands the sound messages a script sends to its own object on to the SoundController.
/// </summary>
public class AudioMessageReceiver : MonoBehaviour {
	
	SoundController sound_controller;
	
	SoundController GetSoundController()
	{
		if ( sound_controller == null )
		{
			sound_controller = (SoundController) FindObjectOfType(typeof(SoundController));
		}
		return sound_controller;
	}
	//GetSoundController
	
	void PlayAudioOneShotGlobal(string audioLabel)
	{
		GetSoundController().PlayOneShot(audioLabel);
	}
	//PlayAudioOneShotGlobal
	
	void PlayAudioLoopLocal(AudioClipInfo clipInfo)
	{
		GetSoundController().PlayAndLoop(clipInfo);
	}
	//PlayAudioLoopLocal
	
	void StopMusic()
	{
		GetSoundController().StopMusic();
	}
	//StopMusic
}
