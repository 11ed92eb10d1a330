/*
 * Keeps a single persistent copy of this object across scene loads. The first instance marks
 * itself and its direct children DontDestroyOnLoad. A later duplicate, which the count includes
 * along with the survivor, destroys itself and its children.
 */
using UnityEngine;

public class LockLoad : MonoBehaviour {

	// Use this for initialization
	void Awake()
	{
		if (GameObject.FindObjectsOfType(typeof(LockLoad)).Length > 1 )
		{
			Transform children = (Transform) gameObject.GetComponent(typeof(Transform));
			foreach( Transform child in children)
			{			
				Destroy(child.gameObject);
			}
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			
			Transform children = (Transform) gameObject.GetComponent(typeof(Transform));
			foreach( Transform child in children)
			{			
				DontDestroyOnLoad(child.gameObject);
			}
			
		}
	}
	//Awake
	
}
