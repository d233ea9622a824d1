using UnityEngine;

public static class UtilityFunctions {

	/// <summary>
	/// Turns self about y toward target by fraction of the remaining angle per call (1 faces it at
	/// once). The height difference is ignored, so NPCs stay upright.
	/// </summary>
	public static void lookAtTarget (Transform self, Transform target, float fraction) {
		Vector3 direction = target.position - self.position;
		direction.y = 0f;
		if (direction == Vector3.zero) {
			return;
		}
		self.rotation = Quaternion.Slerp (self.rotation, Quaternion.LookRotation (direction), fraction);
	}
}
