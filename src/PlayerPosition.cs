using UnityEngine;

/// <summary>
/// Puts the player at its start point in the city once the tutorial ends.
/// </summary>
public class PlayerPosition : MonoBehaviour {

	public Transform startPoint;

	public void SetPlayerPosition () {
		transform.position = startPoint.position;
		transform.rotation = startPoint.rotation;
	}
}
