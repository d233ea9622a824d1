using UnityEngine;

public class DogMenuSound : MonoBehaviour {

	AudioSource DogBarkSound;
	// Use this for initialization
	void Start () {
		DogBarkSound =this.gameObject.GetComponent<AudioSource>();
		// Checks every 3 seconds after a 0.5 second delay, and barks only while the player
		// selection menu is the current state.
		InvokeRepeating("PlaySound", 0.5f, 3);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void PlaySound()
	{
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.PLAYERSELECTIONMENU)
		{
			// Sound is skipped when the user has muted it, but the repeating check keeps running.
			if(UserPrefs.isSound)
				DogBarkSound.Play();
		}
	}
}
