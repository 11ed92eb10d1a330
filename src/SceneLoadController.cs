/*
 * Loads a scene by index, either straight from the build or from a downloaded asset bundle, behind
 * a simulated loading timer of simulateCount seconds. LoadLevel picks the route and starts the
 * timer, and DownloadScene fetches the bundle and records it in scenes so later loads of that name
 * skip the download. LoadingSimulationCount advances the shared count and loads the level once the
 * timer is full and sceneDownloaded is set. Update turns count, plus download progress when a
 * download runs, into downloadpercent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneLoadController : MonoBehaviour {

	[HideInInspector] public float downloadpercent;
	public int assetBundleVersion = 1;

	private SceneNameMap nameMap = new SceneNameMap();
	private bool downloading;
	private float count;
	private float simulateCount = 3;
	private bool isCounting;
	private bool sceneDownloaded;
	private int queueIndex;
	private WWW loader;
	private bool levelExists;
	private List<SceneAssetBundle> scenes = new List<SceneAssetBundle>();
	[HideInInspector] public bool downloaderror;

	/// <summary>
	/// Remaining simulated seconds, so with count at 1.2 this gives 1.8.
	/// </summary>
	public float secondsToLoad {
		get {
			return simulateCount - count;
		}
	}

	void Start () {
	}
	
	void Update () {
		if (downloading || isCounting)
		{
			float percentajebase = 0;
			float percent = 0;
			if (levelExists)
			{
				percentajebase = (count / simulateCount) * 100;
				downloadpercent = Mathf.FloorToInt(percentajebase);
			} else {
				// Without a cached bundle the timer and the download each fill half the bar: count
				// 1.5 and progress 0.4 give 25 + 20 = 45.
				percentajebase = (count / simulateCount) * 50;
				percent = loader.progress * 50;
				downloadpercent = Mathf.FloorToInt(percentajebase + percent);
			}
			if (downloadpercent > 100) {
				downloadpercent = 100;
			}
		}
	}

	public void LoadLevel(int index)
	{
		downloaderror = false;

		// Scene 0 and local mode load at once, with no timer or percentage.
		if (GlobalsController.loadMethodLocal || index == 0) {
			Application.LoadLevel(index);
		} else {
			levelExists = false;
			foreach (SceneAssetBundle sceneData in scenes) {
				if (sceneData.sceneName == nameMap.map[index]) {
					levelExists = true;
					break;
				}
			}

			if (levelExists)
			{
				Debug.Log("Exists: " + levelExists);
				count = 0;
				downloadpercent = 0;
				isCounting = true;
				// The first tick comes after one second and the rest every 0.1 seconds, so filling
				// the 3-second count takes about 30 ticks.
				InvokeRepeating("LoadingSimulationCount",1,0.1f);
				queueIndex = index; 
				sceneDownloaded = true;
			}
			else {
				Debug.Log("Exists: " + levelExists);
				count = 0;
				downloadpercent = 0;
				isCounting = true;
				InvokeRepeating("LoadingSimulationCount",1,0.1f);
				queueIndex = index; 
				downloading = true;
				StartCoroutine("DownloadScene");
			}
		}
	}

	IEnumerator DownloadScene()
	{
		string sceneURL = GlobalsController.abServerURL + "assetbundle/" + nameMap.map[queueIndex] + ".unity3d";
		
		Debug.Log(sceneURL);
		loader = WWW.LoadFromCacheOrDownload(sceneURL, assetBundleVersion);
		yield return loader;
		
		if (loader.error != null)
		{
			if (isCounting)
			{
				CancelInvoke("LoadingSimulationCount");
			}
			
			Debug.LogError("ERRORLOADING: " + loader.error);
			downloaderror = true;
		} else {
			SceneAssetBundle sceneData = new SceneAssetBundle(); 
			sceneData.sceneName = nameMap.map[queueIndex];
			sceneData.sceneData = loader.assetBundle;
			scenes.Add(sceneData);
			// If the timer has already run out, load now; otherwise the timer's last tick does the
			// load.
			if (isCounting)
			{
				sceneDownloaded = true;
			}
			else {
				Application.LoadLevel(nameMap.map[queueIndex]);
			}
		}

		downloading = false;
	}

	void LoadingSimulationCount(){
		
		if (count >= simulateCount)
		{
			count = simulateCount;
			CancelInvoke("LoadingSimulationCount");
			isCounting = false;

			if (sceneDownloaded) {
				sceneDownloaded = false;
				Application.LoadLevel(nameMap.map[queueIndex]);
			}
		}
		else {
			count = count + 0.1f;
		}
		
	}
}
