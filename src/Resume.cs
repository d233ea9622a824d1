using UnityEngine;

public class Resume : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void resumeGame()
	{
		// Restores normal game speed. A time scale of 1 is real time.
		Time.timeScale = 1f;
	}
}
