/*
 * Adds waypoint walking, running and bomb animation steps for hostile characters on top of NPC;
 * every step does nothing once isArrested is true. SetParameters stores the walk and run speeds,
 * fixes turnSpeed at 2 and resets the waypoint index, and it must run before any movement method.
 */
using UnityEngine;

// Additional class for Enemy NPC - Additional Animations
public class NPCEnemy : NPC
{
	protected EventHandler eventHandler;
	
	// Waypoints for Enemy NPC
	public Transform [] wayPoints;
	protected int wayPointIndex;
	
	float casualMoveSpeed;
	float runSpeed;
	float turnSpeed;
	Vector3 turnAngle;
	
	bool isArrested;
	
	public void SetParameters (float casualSpeed, float runSpeed)
	{
		casualMoveSpeed = casualSpeed;
		this.runSpeed = runSpeed;
		turnSpeed = 2f;
		turnAngle.Set (0f, 10f, 0f);
		wayPointIndex = 0;
	}
	
	public override void Navigate ()
	{			
		if(!isArrested){
			if (!NPCAnim.CurrentAnimationEquals ("IsLocomotion")) {
				NPCAnim.LocomotionAnimation ();
				NPCAnim.SetLocomotionSpeed (0.0f);
			}
			
			UtilityFunctions.lookAtTarget (NPCTransform, wayPoints [wayPointIndex], turnSpeed);
			NPCRigidbody.MovePosition (NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
		}
	}
	
	/// <summary>
	/// Only switches to the idle animation; it moves nothing.
	/// </summary>
	public void NavigateRun ()
	{
		if(!isArrested){
			if (!NPCAnim.CurrentAnimationEquals ("IsIdle")) {
				NPCAnim.IdleAnimation ();
			}
		}
	}
	
	public void GatethroughRun ()
	{
		if(!isArrested){
			if (!NPCAnim.CurrentAnimationEquals ("IsLocomotion")) {
				NPCAnim.LocomotionAnimation ();
				NPCAnim.SetLocomotionSpeed (0.0f);
			}
		
			UtilityFunctions.lookAtTarget (NPCTransform, wayPoints [wayPointIndex], turnSpeed);
			NPCRigidbody.MovePosition (NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
		}
	}
	
	/// <summary>
	/// Starts the bomb animation and clears IsIdle; IsBoom stays true until DeployBombRunAnimation
	/// clears it.
	/// </summary>
	public void NavigateBomb ()
	{
		if(!isArrested){
			if (!NPCAnim.CurrentAnimationEquals ("IsBoom")) {
				NPCAnim.DeployBombAnimation ();
			}
		}
	}
	
	/// <summary>
	/// Sets the blend Speed to 1 and moves toward the current waypoint at runSpeed, building the
	/// new position from the transform.
	/// </summary>
	public void RunAwayFromPlayer ()
	{
		if(!isArrested){
			if (!NPCAnim.CurrentAnimationEquals ("IsLocomotion")) {
				NPCAnim.LocomotionAnimation ();
			}
		
			NPCAnim.SetLocomotionSpeed (1f);
			UtilityFunctions.lookAtTarget (NPCTransform, wayPoints [wayPointIndex], turnSpeed);
			NPCRigidbody.MovePosition (NPCTransform.position + NPCTransform.forward * Time.deltaTime * runSpeed);
		}
	}
	
	public void DeployBomb ()
	{
	}
}
