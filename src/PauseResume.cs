using UnityEngine;

/// <summary>
/// Pauses play for popups, countdowns and camera cut-ins. Time.timeScale is left alone, so Invoke
/// timers keep running during a pause; the challenge clocks stop on isPaused instead.
/// </summary>
public class PauseResume : MonoBehaviour {

	public Radar radar;

	public void pauseGame () {
		Variables.isPaused = true;
		radar.Pause ();
	}

	public void resumeGame () {
		Variables.isPaused = false;
		radar.Resume ();
	}
}
