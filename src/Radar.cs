/*
 * Radar display: activating it turns a dedicated camera on, and while it is active the main arrow
 * follows the tracked object's horizontal position and heading at the arrow's own height. Enemy
 * blips are spawned at that same height. One pending pre-enemy marker is kept and removed when the
 * next real enemy blip is registered.
 */
using UnityEngine;

public class Radar : MonoBehaviour {
	
	// it will point to our main character
	public bool FollowMainCharacter = false;
	public Camera radarCamera;
	public GameObject mainArrow;
	public GameObject preEnemyArrowPrefab;
	public GameObject enemyArrowPrefab;
	private GameObject following_go = null;
	private GameObject preblipInstance = null;
	private bool activated = false;
	
	// Use this for initialization
	void Awake () {
	
	}
	
	/// <summary>
	/// Sets the target before activating, because Update reads following_go as soon as the radar is
	/// active.
	/// </summary>
	public void InitRadar (GameObject go) {
		following_go = go;
		Activate();
	}
	
	public void Activate () {
		activated = true;
		radarCamera.enabled = true;
	}
	
	public void Deactivate () {
		activated = false;
		radarCamera.enabled = false;
	}
	
	public bool isActivated() {
		return activated;
	}
	
	// Update is called once per frame
	void Update () {
		// following_go must be set via InitRadar before Activate alone is called, or this
		// dereferences null.
		if (activated) {
			// Se the arrow movement via Char.
			Vector3 position = mainArrow.transform.position;
			position.x = following_go.transform.position.x;
			position.z = following_go.transform.position.z;
			mainArrow.transform.position = position;
			mainArrow.transform.rotation = following_go.transform.rotation;
		}
	}
	
	/// <summary>
	/// The marker is placed at the arrow's height and does not move; the next RegisterEnemy removes
	/// it.
	/// </summary>
	public void RegisterPreEnemy(GameObject pointEnemy_go){
		Vector3 position = pointEnemy_go.transform.position;
		position.y = mainArrow.transform.position.y;
		preblipInstance = (GameObject) Instantiate(preEnemyArrowPrefab, position, pointEnemy_go.transform.rotation);
	}
	
	public void RegisterEnemy(GameObject enemy_go){
		Vector3 position = enemy_go.transform.position;
		position.y = mainArrow.transform.position.y;
		GameObject enemyInstance = (GameObject) Instantiate(enemyArrowPrefab, position, enemy_go.transform.rotation);
		if (enemyInstance != null){
			// Enemy blips are 70% of the main arrow's scale. The prefab must carry an
			// EnemyArrowRadar, which then follows enemy_go.
			enemyInstance.transform.localScale = mainArrow.transform.localScale * 0.7f;
			EnemyArrowRadar enemyArrow = (EnemyArrowRadar) enemyInstance.GetComponent(typeof(EnemyArrowRadar));
			enemyArrow.Init(enemy_go);
		}
		
		if (preblipInstance != null) {
			Destroy (preblipInstance);
			preblipInstance = null;
		}
	}
}
