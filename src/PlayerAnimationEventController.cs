using UnityEngine;

/// <summary>
/// Holds the criminal in reach; ChallengeExecutionManager sets and clears it from its trigger.
/// </summary>
public class PlayerAnimationEventController : MonoBehaviour {

	public GameObject victim;
}
