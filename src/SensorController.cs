using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger-driven spawner: phase one builds and sends the first wall, phase two sends the second
/// and removes this object after sectionLifetime seconds.
/// </summary>
public class SensorController : MonoBehaviour {
	
	public Transform anchorPlacement_A;
	public Transform anchorPlacement_B;
	public GameObject blockPrefab;
	
	int currDifLevel;
	
	GameObject currentInstance;
	BlockProcessor currentProcessor;
	
	LevelController level_controller;
	
	float sectionLifetime = 20.0f;

	// Use this for initialization
	void Start () {
		
		currDifLevel = MasterController.Difficulty;
		level_controller = (LevelController)FindObjectOfType(typeof(LevelController));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//---------------------------PHASE ONE
	
	public void Sensor_SetUp() {
	
		// The block is parented to this sensor so it is destroyed with it.
		currentInstance = Instantiate(blockPrefab, anchorPlacement_A.position, Quaternion.identity) as GameObject;	
		currentProcessor = (BlockProcessor)currentInstance.GetComponent(typeof(BlockProcessor));
		
		currentProcessor.transform.parent = transform;
		
		// With anchor B set the two-wall path is used; without it the second wall is destroyed.
		if(anchorPlacement_B) {

			currentProcessor.GO(currDifLevel, anchorPlacement_B, level_controller.openGrantLife, level_controller.openGrantJump, level_controller.CharHasJumps());

		} else {
			
			currentProcessor.GO(currDifLevel, level_controller.openGrantLife, level_controller.openGrantJump, level_controller.CharHasJumps());
		}
		
		// Grants are one-shot: after one wall is set up they are cleared on the level controller.
		if(level_controller.openGrantLife) {			
			level_controller.openGrantLife = false;
		}
		
		if(level_controller.openGrantJump) {
			level_controller.openGrantJump = false;
		}
	}
	//---------------------------PHASE TWO
	
	public void Sensor_Continue() {
		
		currentProcessor.MoveWallTwo();
		
		StartCoroutine("AutoDestruct");
	}
	
	IEnumerator AutoDestruct() {
		yield return new WaitForSeconds(sectionLifetime);
		
		Destroy(gameObject);
	}
}
