/*
 * Lets the traffic AI steer an animated pedestrian: Start hooks OnAIUpdate and UpdateSpeed into
 * TSTrafficAI, which pushes steering, brake and throttle in and reads the body's speed back, and
 * Update passes the stored speed and direction to Locomotion each frame.
 */
using UnityEngine;

public class PedestrianController : MonoBehaviour 
{
	protected Animator animator;
	float speed;
	public float direction;

	Locomotion locomotion;
	Rigidbody body;

	void Start () 
	{
		body = GetComponent<Rigidbody>();
		animator = GetComponent<Animator>();
		locomotion = new Locomotion(animator);

		var AI = GetComponent<TSTrafficAI>();
		AI.OnUpdateAI = OnAIUpdate;
		AI.UpdateCarSpeed = UpdateSpeed;
		
	}

	void UpdateSpeed(out float carSpeed)
	{
		carSpeed = body.velocity.magnitude;
	}

	void OnAIUpdate(float steering, float brake, float throttle, bool isUpSideDown)
	{
		// Net drive is kept in 0..1: throttle 0.8 with brake 0.3 gives 0.5, and braking harder
		// than throttle gives 0, never a negative value.
		speed = Mathf.Clamp01(throttle - brake);
		direction = steering;
	}

	void Update () 
	{
		if(animator)
		{
			// Rotation freezes are applied again whenever they differ, which keeps the rigidbody
			// upright against physics.
			if(body.constraints != (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ))
			{
				body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			}

			// Steering is multiplied by 45, so full steering of 1 passes 45 to Locomotion.Do.
			locomotion.Do(speed, 45f * direction);
		}
	}



}
