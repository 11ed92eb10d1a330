using UnityEngine;

/// <summary>
/// Plain class, not a component; the owner keeps the instance and calls Update every frame.
/// </summary>
public class SmoothDummyFollower  {

	private Vector3 targetPosition;
	private Vector3 position;
	private Vector3 velocity;
	private float smoothingTime;
	private float prediction;

	public SmoothDummyFollower (float smoothingTime) {

		targetPosition = Vector3.zero;
		position = Vector3.zero;
		velocity = Vector3.zero;
		this.smoothingTime = smoothingTime;
		prediction = 1f;
	}

	public SmoothDummyFollower (Vector3 initPosition, float smoothingTime) {
	  
		targetPosition = initPosition;
		position = initPosition;
		velocity = Vector3.zero;
		this.smoothingTime = smoothingTime;
		prediction = 1f;
	}

	public SmoothDummyFollower(float smoothingTime, float prediction) 
	{
		targetPosition = Vector3.zero;
		position = Vector3.zero;
		velocity = Vector3.zero;
		this.smoothingTime = smoothingTime;
		this.prediction = prediction;		
	}
	
	/*
	 * This will update the position and velocity of the object. It does so based on the 
	 * position of the target Position Used for smooth dampening
	 */
	public Vector3 Update (Vector3 targetPositionNew, float deltaTime)
	{
		// A zero or negative deltaTime leaves state unchanged and returns the last position,
		// avoiding a division by zero.
		if (deltaTime > 0.0F)
		{
			Vector3 
				predictedVelocity;
			Vector3 
				targetVelocity = (targetPositionNew - targetPosition) / deltaTime;
			targetPosition = targetPositionNew;
			// The blend factor is capped at 1. Example: deltaTime 0.02 and smoothingTime 0.1 give
			// 0.2, so the new velocity is 20% new aim and 80% old velocity.
			float 
				dampingTime = Mathf.Min(1f, deltaTime / smoothingTime);

			// The follower aims ahead of the target along its velocity, scaled by prediction; 1
			// means one second ahead.
			predictedVelocity = velocity * (1-dampingTime) + ((targetPosition + targetVelocity * prediction) - position) * dampingTime;
			velocity = predictedVelocity;
			position += velocity * deltaTime;
		}

		return position;

	}

	/*
	 * This will update the position and velocity of the object. It does so based on the 
	 * position of the target Position Used for smooth dampening
	 * 
	 * If the reset value is true, the position will be reset to the object's position,
	 * and its velocity will be reset to 0.
	 */
	public Vector3 Update (Vector3 targetPositionNew, float deltaTime, bool reset)
	{
		// Reset snaps both positions to the target and zeroes velocity, ignoring deltaTime.
		if (reset == true) 
		{
			targetPosition = targetPositionNew;
			position = targetPositionNew;
			velocity = Vector3.zero;
			return position;
		}
		else
		{
			return Update (targetPositionNew, deltaTime);
		}
	}

	public Vector3 GetPosition () 
	{
		return position;
	}

	public Vector3 GetVelocity () 
	{
		return velocity;
	}

}
