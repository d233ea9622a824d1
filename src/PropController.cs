/*
 * Gives certain props, picked by their object name, two kinds of player reaction. On collision,
 * props "802", "803" and "804" switch on their assigned effect for 30 seconds. On trigger entry,
 * props "801" to "808" register with ChallengeManagerInterface, but only when
 * Variables.isChallenge7On is set and UserPrefs.currentChallenge7 matches that prop's step.
 */
using UnityEngine;

public class PropController : MonoBehaviour {

	public GameObject hydrantEffect;
	public GameObject letterboxEffect;
	public GameObject dbEffect;
	GameObject myEffect;
	// Use this for initialization
	void Start () {

		// myEffect stays null for any other name; OnCollisionEnter checks the same three names
		// before touching it.
		if (gameObject.name.Equals ("802")) {
						myEffect = hydrantEffect;
				} else if (gameObject.name.Equals ("804")) {
						myEffect = dbEffect;
				} else if (gameObject.name.Equals ("803")) {
						myEffect = letterboxEffect;
				}
	}
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.CompareTag("Player")) {
			if(gameObject.name.Equals("802")||gameObject.name.Equals("804")||gameObject.name.Equals("803"))
			{
				// The active check keeps a collision during a running effect from starting a
				// second 30 second timer.
				if(!myEffect.activeInHierarchy)
				{
					myEffect.SetActive(true);
					// Invoke by name must match the StopEffect method; after 30 seconds it turns
					// the effect back off.
					Invoke("StopEffect",30);
				}
			}
		}
	}

	void StopEffect()
	{
		myEffect.SetActive (false);
	}

	void OnTriggerEnter(Collider collider)
	{

				if (collider.CompareTag ("Player")) {
						// Each name maps to one step, equal to the name's number minus 797.
						// Example: "805" registers only when currentChallenge7 is 8, and "808"
						// only when it is 11.
						if (gameObject.name.Equals ("801")) {
								if (Variables.isChallenge7On) {
										if (UserPrefs.currentChallenge7 == 4)
                                         SingletonForScripts<ChallengeManagerInterface>.Instance.registerForChallenge(gameObject);
								}
						} else if (gameObject.name.Equals ("802")) {
								if (Variables.isChallenge7On) {
										if (UserPrefs.currentChallenge7 == 5)
												SingletonForScripts<ChallengeManagerInterface>.Instance.registerForChallenge(gameObject);
								}
						} else if (gameObject.name.Equals ("803")) {
								if (Variables.isChallenge7On) {
										if (UserPrefs.currentChallenge7 == 6)
												SingletonForScripts<ChallengeManagerInterface>.Instance.registerForChallenge(gameObject);
								}
						} else if (gameObject.name.Equals ("804")) {
								if (Variables.isChallenge7On) {
										if (UserPrefs.currentChallenge7 == 7)
												SingletonForScripts<ChallengeManagerInterface>.Instance.registerForChallenge(gameObject);
								}
						} else if (gameObject.name.Equals ("805")) {
								if (Variables.isChallenge7On) {
										if (UserPrefs.currentChallenge7 == 8)
												SingletonForScripts<ChallengeManagerInterface>.Instance.registerForChallenge(gameObject);
								}
						} else if (gameObject.name.Equals ("806")) {
								if (Variables.isChallenge7On) {
										if (UserPrefs.currentChallenge7 == 9)
												SingletonForScripts<ChallengeManagerInterface>.Instance.registerForChallenge(gameObject);
								}
						} else if (gameObject.name.Equals ("807")) {
								if (Variables.isChallenge7On) {
										if (UserPrefs.currentChallenge7 == 10)
												SingletonForScripts<ChallengeManagerInterface>.Instance.registerForChallenge(gameObject);
								}
						} else if (gameObject.name.Equals ("808")) {
								if (Variables.isChallenge7On) {
										if (UserPrefs.currentChallenge7 == 11)
												SingletonForScripts<ChallengeManagerInterface>.Instance.registerForChallenge(gameObject);
								}
						}
				}
	}
}
