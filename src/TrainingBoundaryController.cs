/*
 * When the player leaves the training boundary before the tutorial is finished, swaps the tutorial
 * for the challenge list, deactivates every tutorial area, clears isChallengeOn and saves the
 * tutorial as finished.
 */
using UnityEngine;

public class TrainingBoundaryController : MonoBehaviour {

    void OnTriggerExit(Collider obj)
    {
        if (obj.CompareTag("Player"))
        {
            if (!UserPrefs.isTutorialFinished)
            {
                SingletonForScripts<ChallengeManager>.Instance.HideTutorial();
                SingletonForScripts<ChallengeManager>.Instance.ShowChallenges();

                for (int i = 0; i < SingletonForScripts<ChallengeManager>.Instance.tutorialAreas.Length; i++)
                    SingletonForScripts<ChallengeManager>.Instance.tutorialAreas[i].SetActive(false);

                Variables.isChallengeOn = false;
                // Set before saving, so the change persists and later exits skip this block.
                UserPrefs.isTutorialFinished = true;
                UserPrefs.Save();
            }
        }
    }
}
