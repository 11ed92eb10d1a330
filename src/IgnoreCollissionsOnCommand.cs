/*
 * When Ignore is called, stops physics contacts between this object's collider and every object
 * that has any listed tag at that moment.
 */
using UnityEngine;

public class IgnoreCollissionsOnCommand : MonoBehaviour {
	
	public string[] tags;
	
	public void Ignore () {
		
		// Check if it has a collider
		if(gameObject.GetComponent(typeof(Collider)))
		{
			Collider collider1 = (Collider) gameObject.GetComponent(typeof(Collider));
			
			foreach (string tag in tags) {
				GameObject[] gos = GameObject.FindGameObjectsWithTag (tag);
				foreach (GameObject go in gos)
				{
					Physics.IgnoreCollision(collider1, go.collider);
				}
			}
		}
	}
}
