/*
 * Swaps the block to the transparent material once the Player-tagged object's z passes 1.5 units
 * before the block. For a block at z 10 that means player z above 8.5, and the swap happens once.
 */
using UnityEngine;

public class BlockTransparent : MonoBehaviour {
	
	public MeshRenderer blockRenderer;
	public Material blockTransparentMaterial;

	GameObject mainCharacter;

	bool isTransparent = false;
	
	// Use this for initialization
	void Start () {
		mainCharacter = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		
		if(mainCharacter != null && !isTransparent) {
			
			float mainCharZ = mainCharacter.transform.position.z;
			
			if(mainCharZ > transform.position.z - 1.5f) {
				
				isTransparent = true;
				blockRenderer.material = blockTransparentMaterial;
			}
		}
	}
}
