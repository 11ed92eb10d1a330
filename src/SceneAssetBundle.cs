/*
 * A serializable pair of a scene name and the AssetBundle holding its data.
 */
using UnityEngine;

[System.Serializable]
public class SceneAssetBundle 
{
	public string sceneName;
	public AssetBundle sceneData;
	
}
