using UnityEngine;
using System.Collections;

/// <summary>
/// The player's actions behind the HUD buttons (EventHandler): grab, drop, defuse, attack, jump.
/// </summary>
public class PlayerController : MonoBehaviour {

	// The bag is parented here while carried.
	public Transform mouth;

	private const float jumpHeight = 1.5f;
	private const float jumpTime = 0.8f;

	public void Grab () {
		Variables.pickedItem.GetComponent<BagController> ().AttachBag ();
	}

	// The bag being carried is kept in the copy; pickedItem is the one in reach.
	public void DropBag () {
		Variables.pickedItemCopy.GetComponent<BagController> ().DropBag ();
	}

	public void DefuseBomb () {
		Variables.defusedBomb.GetComponent<BombController> ().GetDefused ();
	}

	public void MeleeAttack () {
		GetComponent<Animator> ().SetTrigger ("Attack");
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.PLAYERATTACKSOUND);

		// Only a criminal in reach is hit; a destroyed one compares equal to null.
		GameObject victim = GetComponent<PlayerAnimationEventController> ().victim;
		if (victim != null) {
			victim.GetComponent<ChallengeExecutionManager> ().completeChallenge ();
		}
	}

	/// <summary>
	/// Lifts the player jumpHeight over the first half of jumpTime and lands over the second, in
	/// game time; isPlayerJump keeps a second jump from starting meanwhile.
	/// </summary>
	public IEnumerator Jump () {
		Variables.isPlayerJump = true;
		float groundY = transform.position.y;

		for (float t = 0f; t < jumpTime; t += Time.deltaTime) {
			SetHeight (groundY + jumpHeight * Mathf.Sin (Mathf.PI * t / jumpTime));
			yield return null;
		}

		SetHeight (groundY);
		Variables.isPlayerJump = false;
	}

	// Only the height changes, so the player can move on x and z while in the air.
	private void SetHeight (float y) {
		Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
	}
}
