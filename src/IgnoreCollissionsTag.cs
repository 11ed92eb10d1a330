/*
 * On Start, finds every object holding any of the listed tags and makes physics ignore contacts
 * between them and this object's collider.
 */
using UnityEngine;

public class IgnoreCollissionsTag : MonoBehaviour {

  public string[] tags;
	
	// Use this for initialization
	void Start () {
    if (tags == null)
      return;

    // Check if it has a collider
		if(gameObject.GetComponent(typeof(Collider)))
		{
	    Collider collider1 = (Collider) gameObject.GetComponent(typeof(Collider));

			Ignore (collider1);
		}
    else 
    {
      return;
    }
	}
	
	void Ignore (Collider collider) {
	
    foreach (string tag in tags)
    {
      // Only objects tagged when Start runs are covered; ones created later still collide with
      // this object.
      GameObject[] gos = GameObject.FindGameObjectsWithTag (tag);
      foreach (GameObject go in gos)
	    {
        Physics.IgnoreCollision(collider, go.collider);
	    }
    }
	}

  void Update () 
  {
  }
}
