using UnityEngine;

/// <summary>
/// Turns the city to night (its night objects on, rain sound) once the tutorial's controls are read.
/// </summary>
public class DayNightController : MonoBehaviour {

	public GameObject[] nightObjects;

	public void EnableNightEffect () {
		for (int i = 0; i < nightObjects.Length; i++) {
			nightObjects [i].SetActive (true);
		}
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.RAINSOUND);
	}
}
