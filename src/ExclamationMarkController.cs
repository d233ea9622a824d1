using UnityEngine;

public class ExclamationMarkController : MonoBehaviour {

	private Transform exclamationTransform;
	private float rotateSpeed;

	// Use this for initialization
	void Awake () {
		exclamationTransform = transform;
		rotateSpeed = 20f;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Spins at 20 degrees per second, scaled by frame time so the speed holds at any frame
		// rate.
		exclamationTransform.Rotate(0, rotateSpeed * Time.deltaTime, 0);
	}
}
