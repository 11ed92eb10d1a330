/*
 * Names seven audio source channels, numbered 0 (AMBIANCE) through 6 (VOICE) in order.
 */
using UnityEngine;

public enum AudioSourceType
{
	AMBIANCE,
	MUSIC,
	UI,
	FX1,
	FX2,
	FX3,
	VOICE
}
