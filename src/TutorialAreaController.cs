/*
 * Each tutorial area finds its own index in ChallengeManager.tutorialAreas during Awake, then
 * reports that index to UpdateTutorial two seconds after the player enters.
 */
using UnityEngine;

public class TutorialAreaController : MonoBehaviour {

    private int tutorialItemID;

	// Use this for initialization
	void Awake () {
        if (!UserPrefs.isTutorialFinished)
        {
            // IndexOf gives -1 if this object is not in the array; the ID stays 0 when the
            // tutorial is already finished.
            tutorialItemID = System.Array.IndexOf(SingletonForScripts<ChallengeManager>.Instance.tutorialAreas, gameObject);
        }


	}

    public void ToggleMeshRenderer(bool toggle)
    {
        transform.GetComponent<MeshRenderer>().enabled = toggle;
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.CompareTag("Player"))
        {
            Invoke("CompleteTutorialQuest", 2f);
        }
    }

    void CompleteTutorialQuest()
    {
        SingletonForScripts<ChallengeManager>.Instance.UpdateTutorial(tutorialItemID);
    }

}
