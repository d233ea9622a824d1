/*
 * Turns the car's siren AudioSource on or off once, in Awake, according to the saved sound
 * setting.
 */
using UnityEngine;

public class PoliceCarController : MonoBehaviour {
    private AudioSource policeSiren;
	// Use this for initialization
	
	void Awake () {
        policeSiren = GetComponent<AudioSource>();

        if (UserPrefs.isSound)
            policeSiren.enabled = true;
        else
            policeSiren.enabled = false;
	}
}
