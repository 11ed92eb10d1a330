/*
 * Hides the ball by disabling its mesh renderer and this object's Halo.
 */
using UnityEngine;

public class BasketballSwitch : MonoBehaviour {

	public MeshRenderer ballRenderer;
	
	
	public void HideBall(){
		ballRenderer.enabled = false;
		((Behaviour) gameObject.GetComponent("Halo")).enabled = false;
	}
}
