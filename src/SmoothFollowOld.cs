using UnityEngine;

/// <summary>
/// On the main camera: follows the target from behind at Variables.cameraDistance (set by
/// CameraDistanceController) and height. CameraPositionController disables it during cut-ins.
/// </summary>
public class SmoothFollowOld : MonoBehaviour {

	public Transform target;
	public float height = 3f;

	// After the target has moved this frame.
	void LateUpdate () {
		if (target == null) {
			return;
		}
		transform.position = target.position - target.forward * Variables.cameraDistance + Vector3.up * height;
		transform.LookAt (target);
	}
}
