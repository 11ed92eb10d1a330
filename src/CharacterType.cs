/*
 * Picks between two character kinds: boy is 0 and girl is 1.
 */
using UnityEngine;

public enum CharacterType
{
	boy,
	girl
}
