/*
 * Opens the quest pick panel when the player walks into a challenge area while no challenge is
 * running, first storing the area's index in Variables.areaID. Leaving the area schedules the
 * panel's removal 3.5 seconds later. Entering an area while a panel exists cancels that area's own
 * pending removal.
 */
using UnityEngine;

public class ChallengeAreasController : MonoBehaviour {

    /// <summary>
    /// Compared with the object name using exact, case-sensitive Equals.
    /// </summary>
    private const string challengeArea1 = "ChallengeArea1";
    private const string challengeArea2 = "ChallengeArea2";
    private const string challengeArea3 = "ChallengeArea3";
    private const string challengeArea4 = "ChallengeArea4";
    private const string challengeArea5 = "ChallengeArea5";
    private const string challengeArea6 = "ChallengeArea6";
    private const string challengeArea7 = "ChallengeArea7";
    private const string challengeArea8 = "ChallengeArea8";
    private const string challengeArea9 = "ChallengeArea9";
    private const string challengeArea10 = "ChallengeArea10";

    private const string questPickPanel = "uGUIMenus/QuestPickPanel";
    
    private Transform challengeTransform;

    private float translationFactor;
    private float oscillationAmplitude;

    /// <summary>
    /// Runs 0 to 9 in name order; a name that matches none leaves it at 0, the same value as
    /// ChallengeArea1.
    /// </summary>
    private int areaID;

	void Awake() {
        challengeTransform = transform;
        oscillationAmplitude = 0.001f;
        translationFactor = 2f;

        // assign areaID to the instantiated ChallengeArea by its object name
        if (name.Equals(challengeArea1))
            areaID = 0;
        else if (name.Equals(challengeArea2))
            areaID = 1;
        else if (name.Equals(challengeArea3))
            areaID = 2;
        else if (name.Equals(challengeArea4))
            areaID = 3;
        else if (name.Equals(challengeArea5))
            areaID = 4;
        else if (name.Equals(challengeArea6))
            areaID = 5;
        else if (name.Equals(challengeArea7))
            areaID = 6;
        else if (name.Equals(challengeArea8))
            areaID = 7;
        else if (name.Equals(challengeArea9))
            areaID = 8;
        else if (name.Equals(challengeArea10))
            areaID = 9;
    }

    void OnTriggerEnter(Collider obj)
    {
        // open quest panel

        if (obj.CompareTag("Player"))
        {
            // if player enters a new challenge area while
            // the quest pick window is still on,
            // cancel the invoke DestroyPanel() of the previous
            // challenge area
            if (GameObject.FindWithTag("QuestPickPanel"))
                CancelInvoke("DestroyPanel");
                
            
            // A panel that already exists is kept rather than replaced, so Variables.areaID keeps
            // the value from the area that opened it.
            if (GameObject.FindWithTag("QuestPickPanel") == null
                    && !Variables.isChallengeOn)
            {
                // assign a specific areaID to this newly created ChallengeArea
                Variables.areaID = areaID;

                // Later lookups find this instance only if the prefab is tagged QuestPickPanel.
                Instantiate(Resources.Load(questPickPanel));
            }
        }
    }

    void OnTriggerExit(Collider obj)
    {
        // close quest panel
        if (obj.CompareTag("Player"))
        {
            Invoke("DestroyPanel", 3.5f);
        }
    }

    void DestroyPanel()
    {
        // Removes whichever object has the tag, which may have been opened by another area.
        GameObject toBeDestroyed = GameObject.FindWithTag("QuestPickPanel");

        if (toBeDestroyed != null)
        {
            Destroy(toBeDestroyed);
            // Lets the assets loaded for the panel prefab be freed once the panel is gone.
            Resources.UnloadUnusedAssets();
        }
    }
}
