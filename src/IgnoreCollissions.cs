/*
 * At startup, makes physics ignore contacts between this object's collider and the collider of
 * each object in go_colliders; if this object has no collider, it does nothing.
 */
using UnityEngine;

public class IgnoreCollissions : MonoBehaviour {

	public GameObject[] go_colliders;

	// Use this for initialization
	void Start () {

    if (go_colliders == null)
      return;

		Collider collider1;
		
		if(gameObject.GetComponent(typeof(Collider)))
		{
			collider1 = (Collider) gameObject.GetComponent(typeof(Collider));
		}
		else 
		{
			return;
		}
		
		foreach(GameObject go_collider in go_colliders)
		{
			Physics.IgnoreCollision(collider1, go_collider.collider);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
