using UnityEngine;

public class CoinSystemController : MonoBehaviour {
	
	/// <summary>
	/// Puts the team's coin texture on every coin of the level; null keeps the coins' own.
	/// </summary>
	public void Init(Texture2D coinTexture)
	{
		if ( coinTexture == null )
		{
			return;
		}
		
		foreach ( Collectible coin in FindObjectsOfType(typeof(Collectible)) )
		{
			Renderer coinRenderer = (Renderer) coin.GetComponent(typeof(Renderer));
			if ( coinRenderer != null )
			{
				coinRenderer.material.mainTexture = coinTexture;
			}
		}
	}
	//Init
}
