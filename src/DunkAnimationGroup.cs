/*
 * Serializable pairing of a DunkType with its DunkAnimation array.
 */
using UnityEngine;

[System.Serializable]
public class DunkAnimationGroup {
	
	public DunkType type;
	public DunkAnimation[] animations;
}
