using UnityEngine;

public static class ScoreManager {

	/// <summary>
	/// One point per breakable hit (ShatterScatterScript), whatever the object.
	/// </summary>
	public static void AddScore (GameObject scored) {
		UserPrefs.totalScore += 1;
		UserPrefs.Save ();
	}
}
