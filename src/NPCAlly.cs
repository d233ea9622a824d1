/*
 * Adds waypoint walking and idle control for friendly characters on top of NPC; SetParameters must
 * run after InitializeComponents and before Navigate, which reads the speeds and the current
 * waypoint index.
 */
using UnityEngine;

// Additional class for Ally NPC - Additional Animations
public class NPCAlly : NPC
{
	float casualMoveSpeed;
	protected float turnSpeed;
	protected Vector3 turnAngle;
	private bool isAnimatorPresent;

	// Waypoints for Ally NPC
	public Transform [] wayPoints;
	protected int wayPointIndex;

	public void SetParameters (float casualSpeed, float turnSpeed)
	{
		casualMoveSpeed = casualSpeed;
		this.turnSpeed = turnSpeed;
		turnAngle.Set (0f, 30f, 0f);
		wayPointIndex = 0;
	}
	
	public void Navigate_Idle ()
	{
		if(!NPCAnim.CurrentAnimationEquals("IsIdle")){
			NPCAnim.IdleAnimation();
		}
	}
	
	/// <summary>
	/// Each physics step turns toward wayPoints[wayPointIndex] and moves forward by casualMoveSpeed
	/// times the frame time, e.g. 0.01 units per second; subclasses advance the index.
	/// </summary>
	public override void Navigate ()
	{	
		if(!NPCAnim.CurrentAnimationEquals("IsLocomotion")){
			NPCAnim.LocomotionAnimation();
			NPCAnim.SetLocomotionSpeed(0.0f);
		}
		
		UtilityFunctions.lookAtTarget(NPCTransform,wayPoints[wayPointIndex],turnSpeed);
		NPCRigidbody.MovePosition(NPCRigidbody.position + NPCTransform.forward*Time.deltaTime*casualMoveSpeed);
	}

	public void ArrestCriminal()
	{
		NPCAnim.ArrestAnimation ();
	}

	// To toggle of Animator in delayed coroutines
	public void UseAnimator(bool toggle){
		isAnimatorPresent = toggle;
	}
}
