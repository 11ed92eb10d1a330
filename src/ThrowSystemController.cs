/*
 * Spawns enemy waves in zones. On a 50% roll, ActivateZone finds the zone with the given number,
 * then a second even/odd roll deploys a ground or an air army. A deployment copies the zone's
 * anchor children into a shared list, registers the zone with the radar and places soldiers one at
 * a time on random unused anchors, spacing them over one second by coroutine. Each soldier is
 * initialised with the character passed to Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThrowSystemController : MonoBehaviour {
	
	private GameObject mainCharacter;
	
	//ENEMIES PREFABS
	public GameObject robot_prefab_ground;
	public GameObject robot_prefab_air;
	public Radar radar;
	//END OF ENEMIES PREFABS
	
	
	//DEPLOY SETTINGS
	private float deployDelta = 1;
	private float currDeployGroundDelta;
	private float currDeployAirDelta;
	private int groundArmySize;
	private int airArmySize;
	
	public List<ZoneInfo> zones;
	private ZoneInfo currentZone;
	private List<Transform> currentZoneAnchors;
	//END DEPLOY SETTINGS
	
	
	// Use this for initialization
	void Start () {
		currentZoneAnchors = new List<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Init(GameObject _mainCharacter){
		mainCharacter = _mainCharacter;
	}
	
	
	public void ActivateZone(ZoneNumber zoneNumber){
		if(ShouldActivate()){
			//gets current zone info
			
			foreach(ZoneInfo info in zones){
				if(info.number == zoneNumber){
					currentZone = info;
					break;
				}
			}
			
			if(currentZone != null){
				// Random.Range(0,10) gives 0 to 9, so even and odd each come up half the time.
				int rnd = Random.Range(0,10);
			
				switch(rnd % 2){
					case 0:
						DeployGroundArmy();
					break;
					
					case 1:
						DeployAirArmy();
					break;
				}
			}else{
				Debug.LogError("ERROR, ZONE NOT FOUND");
			}
		}
	}
	
	bool ShouldActivate(){
		// Both arguments are ints, so the integer Range is used: 0 to 9, even half the time.
		float rnd = Random.Range(0,10);
		
		return (rnd % 2) == 0;
	}
	
	
	void DeployGroundArmy(){
		
		currentZoneAnchors.Clear();
		// Iterating a Transform visits its direct children, so each child of the ground anchor is
		// a spawn point.
		foreach(Transform anchor in currentZone.groundAnchor){
			currentZoneAnchors.Add(anchor);
		}
		radar.RegisterPreEnemy(currentZone.groundAnchor.gameObject);
		
		//SETTING DELTAS
		// One soldier a difficulty level, no more than the zone has anchors.
		groundArmySize = Mathf.Min(MasterController.Difficulty, currentZoneAnchors.Count);
		currDeployGroundDelta = deployDelta / groundArmySize;
		
		DeployGroundSoldier();
	}
	
	void DeployGroundSoldier(){
		
		// This is the same list as currentZoneAnchors, so removing the used anchor below keeps
		// later soldiers off it.
		List<Transform> availableAnchors = currentZoneAnchors;
		
		// The integer Range excludes the max, so Count lets any anchor be picked.
		int rnd = Random.Range(0,availableAnchors.Count);
		
		Transform anchor = availableAnchors[rnd];
		Vector3 position = anchor.position;
		
		GameObject ground = (GameObject) Instantiate(robot_prefab_ground, position, Quaternion.identity);
		GroundThrowController throwController = (GroundThrowController) ground.GetComponent(typeof(GroundThrowController));
		
		throwController.Init(mainCharacter);
		radar.RegisterEnemy(ground);
		
		//RECREATING LIST OF AVAILABLE ANCHORS
		availableAnchors.Remove(anchor);
		
		//SETTING ARMY SIZE
		groundArmySize -- ;
		// Each soldier after the first waits currDeployGroundDelta, one coroutine at a time.
		if(groundArmySize > 0){
			StartCoroutine("WaitForNextGroundSoldier");
		}
	}
	
	IEnumerator WaitForNextGroundSoldier(){
		yield return new WaitForSeconds(currDeployGroundDelta);
		DeployGroundSoldier();
	}
	
	void DeployAirArmy(){
		
		currentZoneAnchors.Clear();
		foreach(Transform anchor in currentZone.airAnchor){
			currentZoneAnchors.Add(anchor);
		}
		radar.RegisterPreEnemy(currentZone.airAnchor.gameObject);
		
		//SETTING DELTAS
		airArmySize = Mathf.Min(MasterController.Difficulty, currentZoneAnchors.Count);
		currDeployAirDelta = deployDelta / airArmySize;
		
		DeployAirSoldier();
	}
	
	void DeployAirSoldier(){
		
		List<Transform> availableAnchors = currentZoneAnchors;
		
		int rnd = Random.Range(0,availableAnchors.Count);
		
		Transform anchor = availableAnchors[rnd];
		Vector3 position = anchor.position;
		
		GameObject air = (GameObject) Instantiate(robot_prefab_air, position, Quaternion.identity);
		AirThrowController throwController = (AirThrowController) air.GetComponent(typeof(AirThrowController));
		
		throwController.Init(mainCharacter);
		radar.RegisterEnemy(air);
		
		//RECREATING LIST OF AVAILABLE ANCHORS
		availableAnchors.Remove(anchor);
		
		//SETTING ARMY SIZE
		airArmySize -- ;
		if(airArmySize > 0){
			StartCoroutine("WaitForNextAirSoldier");
		}
	}
	
	IEnumerator WaitForNextAirSoldier(){
		yield return new WaitForSeconds(currDeployAirDelta);
		DeployAirSoldier();
	}
}
