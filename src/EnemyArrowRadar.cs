/*
 * Radar blip that, after Init, copies a tracked object's horizontal position and rotation each
 * frame but keeps its own height, and destroys itself once that object is gone.
 */
using UnityEngine;

public class EnemyArrowRadar : MonoBehaviour {
	
	private GameObject following_go;
	private bool activated = false;

	// Use this for initialization
	void Start () {
	}
	
	public void Init (GameObject go) {
		following_go = go;
		activated = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (activated) {
			if (following_go == null) {
				activated = false;
				Destroy (gameObject);
				return;
			}
			
			Vector3 position = transform.position;
			position.x = following_go.transform.position.x;
			position.z = following_go.transform.position.z;
			transform.position = position;
			transform.rotation = following_go.transform.rotation;
		}
	}
}
