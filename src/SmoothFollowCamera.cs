using UnityEngine;
using System.Collections;

/// <summary>
/// Follows the runner through a SmoothDummyFollower from one of four views, each an offset from
/// the target set in the scene: init (the robot intro), first (the run), second (the dunk) and
/// third (after the win).
/// </summary>
public class SmoothFollowCamera : MonoBehaviour {
	
	public Vector3 initOffset;
	public Vector3 firstOffset;
	public Vector3 secondOffset;
	public Vector3 thirdOffset;
	
	public float smoothingTime = 0.3f;
	public float prediction = 0.2f;
	
	/// <summary>
	/// While the runner aligns for the dunk the camera stops smoothing and stays locked on it.
	/// </summary>
	[HideInInspector]
	public bool IsPredunking = false;
	
	GameObject target;
	Vector3 currentOffset;
	SmoothDummyFollower follower;
	
	public void InitCamera () {
		currentOffset = initOffset;
		IsPredunking = false;
		follower = new SmoothDummyFollower(smoothingTime, prediction);
	}
	//InitCamera
	
	public void FollowTarget (GameObject _target) {
		target = _target;
		PlaceCamera(follower.Update(target.transform.position, Time.deltaTime, true));
	}
	//FollowTarget
	
	public void SwitchCameraInitToFirst () {
		currentOffset = firstOffset;
	}
	//SwitchCameraInitToFirst
	
	public void SwitchFirstToSecond () {
		currentOffset = secondOffset;
	}
	//SwitchFirstToSecond
	
	public void SwitchSecondToThird (float seconds) {
		StartCoroutine("WaitToThirdView", seconds);
	}
	//SwitchSecondToThird
	
	IEnumerator WaitToThirdView (float seconds) {
		yield return new WaitForSeconds(seconds);
		currentOffset = thirdOffset;
	}
	//WaitToThirdView
	
	void Update () {
		if ( target == null ) {
			return;
		}
		// Predunking resets the follower onto the runner every frame, so it has no lag and no lead.
		PlaceCamera(follower.Update(target.transform.position, Time.deltaTime, IsPredunking));
	}
	//Update
	
	void PlaceCamera (Vector3 followed) {
		transform.position = followed + currentOffset;
		transform.LookAt(followed);
	}
	//PlaceCamera
}
