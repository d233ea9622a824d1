/*
 * Makes a bomb the player can defuse. While the bomb is not yet defused, a Player-tagged collider
 * entering its trigger registers it in Variables.defusedBomb, sets isBombArea and shows the HUD
 * trigger button; leaving clears both and hides the button. GetDefused acts only if the first
 * enabled challenge is at its bomb step. In that case it marks the bomb defused, clears the area
 * state, advances the challenge and destroys the Quest object. A defused bomb is not offered
 * again.
 */
using UnityEngine;

public class BombController : MonoBehaviour {
    /// <summary>
    /// Set only by a successful defuse and stays true for the bomb's lifetime.
    /// </summary>
    private bool isDefused;

	void Awake()
    {
        isDefused = false;
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.CompareTag("Player") && !isDefused)
        {
            Variables.isBombArea = true;
            Variables.defusedBomb = this.gameObject;
            GameObject.FindWithTag("Hud").GetComponent<EventHandler>().ShowTriggerButton();
        }
    }

    void OnTriggerExit(Collider obj)
    {
        // Clears the shared state on any player exit, even if defusedBomb was set by a different
        // bomb.
        if (obj.CompareTag("Player"))
        {
            Variables.isBombArea = false;
            Variables.defusedBomb = null;
            GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();
        }
    }

    public void GetDefused()
    {
        // Challenge 2
        if (Variables.isChallenge2On)
        {
            // Flags are tested in the order 2, 3, 6, 7, 9, and isChallengeOn is not consulted;
            // only the first flag that is on counts. With challenge 2 on at step 0, step 0
            // completes; at any other step nothing happens and the button stays visible.
            if (UserPrefs.currentChallenge2.Equals(0))
            {
                isDefused = true;
                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();

                // Area state is cleared before UpdateChallenge runs.
                Variables.isBombArea = false;
                Variables.defusedBomb = null;
                
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(0);
                Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }

        // Challenge 3
        else if (Variables.isChallenge3On)
        {
            // Challenges 3, 6 and 7 defuse at step 1; challenge 9 defuses at step 0.
            if (UserPrefs.currentChallenge3.Equals(1))
            {
                isDefused = true;
                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();
                
                Variables.isBombArea = false;
                Variables.defusedBomb = null;
                
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(1);
                Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }

        // Challenge 6
        else if (Variables.isChallenge6On)
        {
            if (UserPrefs.currentChallenge6.Equals(1))
            {
                isDefused = true;
                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();

                Variables.isBombArea = false;
                Variables.defusedBomb = null;
                
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(1);
                Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }

        // Challenge 7
        else if (Variables.isChallenge7On)
        {
            if (UserPrefs.currentChallenge7.Equals(1))
            {
                isDefused = true;
                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();

                Variables.isBombArea = false;
                Variables.defusedBomb = null;
                
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(1);
                Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }

        // Challenge 9
        else if (Variables.isChallenge9On)
        {
            if (UserPrefs.currentChallenge9.Equals(0))
            {
                isDefused = true;
                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();

                Variables.isBombArea = false;
                Variables.defusedBomb = null;
                
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(0);
                Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }
    }
}
