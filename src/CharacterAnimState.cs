/*
 * Lists ten character animation states, numbered 0 (Idle) through 9 (HitFall) in order.
 */
using UnityEngine;

public enum CharacterAnimState
{
	Idle,
	Running,
	Jumping,
	Sliding,
	TrippingHard,
	Dunking,
	AfterDunkIdle,
	Sprinting,
	Loose,
	HitFall
}
