/*
 * Lists the two announcement decal kinds: careful is 0 and watchout is 1.
 */
using UnityEngine;

public enum AnnonceDecalType
{
	careful,
	watchout
}
