using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does and reads what the GUI drew.</summary>
static class Play
{
	/// <summary>Starts with a fresh prefs file holding the given best-score cookie (none when null).</summary>
	public static string Start(string cookie = null, string web = null)
	{
		string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N") + ".prefs");
		if (cookie != null) File.WriteAllText(prefs, "{\"" + CookieManager.infocookiename + "\":\"" + System.Uri.EscapeDataString(cookie) + "\"}");
		HostGame.Start(web, prefs, 7);
		return prefs;
	}

	public static IEnumerable<string> Shown()
	{
		return GUI.Drawn.Select(e => e.texture ?? e.text);
	}

	public static bool Shows(string textOrTexture) { return Shown().Contains(textOrTexture); }

	public static void Click(params string[] texts)
	{
		foreach (string text in texts) Assert.True(HostGame.Click(text), "no button " + text + " in: " + string.Join(" | ", Shown()));
	}
}
