using UnityEngine;
using System;

/// <summary>
/// Keeps the game's cookies in PlayerPrefs, escaped, so the best score outlives the program.
/// </summary>
public class CookieManager : MonoBehaviour {
	
	public static string infocookiename = "gameinfo";
	
	[HideInInspector]
	public bool loaded = false;
	
	[HideInInspector]
	public bool cookieEnabled = false;
	
	// Use this for initialization
	void Start () {
		cookieEnabled = true;
		loaded = true;
	}
	//Start
	
	/// <summary>
	/// Returns an empty string when there is no such cookie.
	/// </summary>
	public string GetCookie(string name, bool unescape)
	{
		string value = PlayerPrefs.GetString(name, string.Empty);
		return unescape ? Uri.UnescapeDataString(value) : value;
	}
	//GetCookie
	
	public void SetCookie(string name, string value)
	{
		PlayerPrefs.SetString(name, Uri.EscapeDataString(value));
		PlayerPrefs.Save();
	}
	//SetCookie
}
