/*
 * Keeps the screen at a chosen resolution in each display mode. Awake records the starting
 * resolution and picks a fullscreen mode. Update watches Screen.fullScreen and applies the
 * matching resolution once per switch. The static FullScreen property forwards to
 * Screen.fullScreen.
 */
using UnityEngine;

using System.Collections.Generic;

public class IFullScreen : MonoBehaviour {
	public static bool FullScreen {
	    get { return Screen.fullScreen; }
	    set { Screen.fullScreen = value; }
	}

	private Resolution initResolution;
	Resolution[] res;
	List<Resolution> res_supported;
	private Resolution fs_res;

	/// <summary>
	/// This ratio is 1.6. A mode joins res_supported only when its width over height equals it
	/// exactly, as 1280 by 800 does. The 1024 by 640 fallback has the same ratio.
	/// </summary>
	private float gameAR = 480f/300f;
	private bool passResLow = true;
	private bool passResFull = false;
	
	
	void Awake()
	{
		initResolution = Screen.currentResolution;
		res = Screen.resolutions;
		
		res_supported = new List<Resolution>();
		
		foreach (Resolution r in res)
		{
			float ar = (float)r.width / (float)r.height;
			if (ar == gameAR)
			{
				res_supported.Add(r);
			}
		}
		if (res_supported.Count > 0 )
		{
			fs_res = res_supported[0];
		}
		else
		{
			fs_res = new Resolution();
			fs_res.width = 1024;
			fs_res.height = 640;
			fs_res.refreshRate = initResolution.refreshRate;
		}
		
	}
	void Update()
	{
		if ( Screen.fullScreen && !passResFull )
		{
			passResFull = true;
			passResLow = false;
			Screen.SetResolution ( fs_res.width, fs_res.height, true, fs_res.refreshRate );
		}

		if ( !Screen.fullScreen && !passResLow )
		{
			passResLow = true;
			passResFull = false;
			Screen.SetResolution (initResolution.width, initResolution.height, false, initResolution.refreshRate);
		}
	}
}
