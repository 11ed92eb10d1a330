/*
 * Scene names, indexed by the level number passed to LoadLevel.
 */
using UnityEngine;

public class SceneNameMap {

	public string[] map = {"Main", "Level_1", "Level_2", "Level_3", "Level_4", "Level_5"};
	public static int sceneCount = 5;
}
