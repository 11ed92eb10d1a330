using UnityEngine;

public class EnemyArrowRadar : MonoBehaviour {
	
	private GameObject followin_go;
	private bool activated = false;

	// Use this for initialization
	void Start () {
	}
	
	public void Init (GameObject go) {
		followin_go = go;
		activated = true;
	}
	
	// Update is called once per frame
	void Update () {
		// The arrow removes itself once its enemy is destroyed; it follows only the enemy's X/Z
		// and keeps its own radar height.
		if (activated) {
			if (followin_go == null) {
				activated = false;
				Destroy (gameObject);
				return;
			}
			
			Vector3 position = transform.position;
			position.x = followin_go.transform.position.x;
			position.z = followin_go.transform.position.z;
			transform.position = position;
			transform.rotation = followin_go.transform.rotation;
		}
	}
}
