/*
 * Wraps an Animator and drives it by parameter name: the bools IsIdle, IsLocomotion and IsBoom,
 * the float Speed, and the triggers IsHit and IsArrest.
 */
using UnityEngine;

public class NPCAnimation
{
	Animator NPCAnim;
	
	public NPCAnimation (Animator animator)
	{
		NPCAnim = animator;
	}

	public void ToggleAnimator(bool toggle){
		NPCAnim.enabled = toggle;
	}
	
	/// <summary>
	/// Reads a bool parameter rather than the Animator's actual state, so it reflects whatever the
	/// setters below last wrote.
	/// </summary>
	public bool CurrentAnimationEquals (string animationState)
	{
		return NPCAnim.GetBool (animationState);
	}

	public float CurrentAnimationBlendEquals (string animationState)
	{
		return NPCAnim.GetFloat (animationState);
	}
	
	/// <summary>
	/// Idle and locomotion each set both bools, so only one of the pair is true.
	/// </summary>
	public void IdleAnimation ()
	{
		NPCAnim.SetBool ("IsIdle", true);
		NPCAnim.SetBool ("IsLocomotion", false);
	}
	
	public void LocomotionAnimation ()
	{
		NPCAnim.SetBool ("IsIdle", false);
		NPCAnim.SetBool ("IsLocomotion", true);
	}
	
	public void SetLocomotionSpeed (float speed)
	{
		NPCAnim.SetFloat ("Speed", speed);
	}
	
	public void DeployBombAnimation ()
	{
		NPCAnim.SetBool ("IsBoom", true);
		NPCAnim.SetBool ("IsIdle", false);
	}

	public void DeployBombRunAnimation ()
   	{
		NPCAnim.SetBool ("IsBoom", false);
		NPCAnim.SetBool ("IsLocomotion", true);
   	}

	public void ArrestAnimation ()
	{
	}
	
	public void FallDownAnimation ()
	{
		NPCAnim.SetTrigger ("IsHit");
	}
	
	public void GetArrestedAnimation ()
	{
		NPCAnim.SetTrigger ("IsArrest");
	}
	
	/// <summary>
	/// Finds the layer's index by name, then checks that layer for a state whose name hashes to
	/// animationName.
	/// </summary>
	private bool IsAnimationAvailable (string layerName, string animationName)
	{
		return NPCAnim.HasState (NPCAnim.GetLayerIndex (layerName), Animator.StringToHash (animationName));
	}	
	
}
