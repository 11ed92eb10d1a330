/*
 * Mutes or unmutes sound through the static Mute property, which stores the state and applies it
 * to every AudioSource found in the scene at that moment.
 */
using UnityEngine;

public class IMute : MonoBehaviour
{
	static bool isMuted = false;
	public static bool Mute
	{
		get{return isMuted;}
		set{MuteAll( value );}
	}
	static void MuteAll(bool mute)
	{
		isMuted = mute;

		AudioSource[] sources = (AudioSource[]) GameObject.FindObjectsOfType(typeof(AudioSource));
		if ( sources != null )
		{
			foreach( AudioSource aSource in sources )
			{
				aSource.mute = isMuted;
			}
		}
	}
	
	
}
