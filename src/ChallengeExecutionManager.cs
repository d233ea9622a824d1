/*
 * Tracks this object as the player's target while the player is inside its trigger, and advances
 * the active challenge on request. Entering sets PlayerAnimationEventController.victim to this
 * object and leaving clears it. completeChallenge checks the challenge flags from 1 to 10 and
 * handles only the first one that is set. For chosen step values of that challenge it calls
 * UpdateChallenge with the step number and destroys the object tagged Quest; every other step
 * value does nothing.
 */
using UnityEngine;

public class ChallengeExecutionManager : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // The player's collider must carry PlayerAnimationEventController or this throws.
            col.GetComponent<PlayerAnimationEventController>().victim = this.gameObject;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // Clears victim whatever it currently holds, so leaving one trigger while still inside
            // another leaves victim null.
            col.GetComponent<PlayerAnimationEventController>().victim = null;
        }
    }

    

    /// <summary>
    /// Checks flags in order, so only the lower-numbered challenge is handled when several are set.
    /// For example, with isChallenge1On and isChallenge3On both true, only the challenge 1 block
    /// runs.
    /// </summary>
    public void completeChallenge()
    {
        #region challenge1
        if (Variables.isChallenge1On)
        {
            // Steps 0 and 1 each pass their own number; step 2 and any other value change nothing.
            if (UserPrefs.currentChallenge1 == 0)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(0);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
            else if (UserPrefs.currentChallenge1 == 1)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(1);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
            else if (UserPrefs.currentChallenge1 == 2) { }
                
        }
        #endregion
        #region challenge2
        else if (Variables.isChallenge2On)
        {
            // Step 0 does nothing; only step 1 advances challenge 2.
            if (UserPrefs.currentChallenge2 == 0) { }
            else if (UserPrefs.currentChallenge2 == 1)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(1);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }
        #endregion
        #region challenge3
        else if (Variables.isChallenge3On)
        {
            // Steps 0, 2 and 3 advance challenge 3; steps 1, 4 and other values do nothing.
            if (UserPrefs.currentChallenge3 == 0)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(0);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
            else if (UserPrefs.currentChallenge3 == 1) { }
            else if (UserPrefs.currentChallenge3 == 2)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(2);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
            else if (UserPrefs.currentChallenge3 == 3)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(3);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
            else if (UserPrefs.currentChallenge3 == 4) { }
        }
        #endregion
        #region challenge4
        else if (Variables.isChallenge4On)
        {
            // Challenge 4 advances at both step 0 and step 1.
            if (UserPrefs.currentChallenge4 == 0)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(0);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
            else if (UserPrefs.currentChallenge4 == 1)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(1);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }
        #endregion
        #region challenge5
        else if (Variables.isChallenge5On)
        {
            // Only step 1 advances challenge 5.
            if (UserPrefs.currentChallenge5 == 0) { }
            else if (UserPrefs.currentChallenge5 == 1)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(1);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }
        #endregion
        #region challenge6
        else if (Variables.isChallenge6On)
        {
            // Only step 0 advances challenge 6.
            if (UserPrefs.currentChallenge6 == 0)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(0);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
            else if (UserPrefs.currentChallenge6 == 1) { }
        }
        #endregion
        #region challenge7
        else if (Variables.isChallenge7On)
        {
            // Only step 0 advances challenge 7.
            if (UserPrefs.currentChallenge7 == 0)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(0);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
            else if (UserPrefs.currentChallenge7 == 1) { }
        }
        #endregion
        #region challenge8
        else if (Variables.isChallenge8On)
        {
            // Only step 0 advances challenge 8.
            if (UserPrefs.currentChallenge8 == 0)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(0);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
            else if (UserPrefs.currentChallenge8 == 1) { }
        }
        #endregion
        #region challenge9
        else if (Variables.isChallenge9On)
        {
            // Neither step updates anything, so completeChallenge has no effect while challenge 9
            // is active.
            if (UserPrefs.currentChallenge9 == 0) { }
            else if (UserPrefs.currentChallenge9 == 1) { }
        }
        #endregion
        #region challenge10
        else if (Variables.isChallenge10On)
        {
            // Only step 0 advances challenge 10.
            if (UserPrefs.currentChallenge10 == 0)
            {
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(0);
                GameObject.Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
            else if (UserPrefs.currentChallenge10 == 1) { }
        }
        #endregion
    }

    /// <summary>
    /// Returns false in every state.
    /// </summary>
    public bool checkForChallengeComplete()
    {
        return false;
    }



}
