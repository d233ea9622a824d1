/*
 * Lets the player pick up, carry and drop a bag, and shares that state with other scripts through
 * the static Variables flags. When a Player-tagged collider enters the trigger, the bag records
 * the player and, until its first pickup, offers itself through the HUD trigger button. AttachBag
 * needs that recorded player: it parents the bag kinematically to the player's mouth at the pose
 * chosen in Awake from UserPrefs.playerID, then retargets the guide arrow. DropBag hands the bag
 * back to physics and, if the running challenge is at its bag step, advances that challenge and
 * destroys the Quest object. A collider named Target marks the drop area.
 */
using UnityEngine;

public class BagController : MonoBehaviour {
    private Transform player;
    private Transform bagTransform;

    private Vector3 originalPosition;
    private Quaternion originalRotation;

    /// <summary>
    /// Set by AttachBag and never reset by DropBag, so OnTriggerEnter offers the bag only until its
    /// first pickup.
    /// </summary>
    private bool isPicked;
    /// <summary>
    /// Local pose under the mouth for the current player model; a playerID outside 0 to 3 leaves
    /// both at their default values.
    /// </summary>
    private Vector3 bagAttachPos;
    private Quaternion bagAttachRotation;

	// Use this for initialization
	void Awake () {
	    bagTransform = transform;

        originalPosition = bagTransform.position;
        originalRotation = bagTransform.rotation;

        isPicked = false;

        // Chosen once here, so UserPrefs.playerID must already be set when the bag wakes.
        if (UserPrefs.playerID.Equals(0))
        {
            bagAttachPos = new Vector3(0.238f, -0.381f, 0.808f);
            bagAttachRotation = Quaternion.Euler(309.7437f, 191.4536f, 338.3503f);
        }

        else if (UserPrefs.playerID.Equals(1))
        {
            bagAttachPos = new Vector3(-0.046f,  1.032f,  0.215f);
            bagAttachRotation = Quaternion.Euler(44.19904f, 160.8284f, 340.791f);
        }

        else if (UserPrefs.playerID.Equals(2))
        {
            bagAttachPos = new Vector3(0.093f, -0.384f, 0.635f);
            bagAttachRotation = Quaternion.Euler(297.7744f, 201.9243f, 329.59f);
        }

        else if (UserPrefs.playerID.Equals(3))
        {
            bagAttachPos = new Vector3(-0.288f, -0.002f, 0.447f);
            bagAttachRotation = Quaternion.Euler(0f, 160.7688f, 70.32512f);
        }
	}

    public void AttachBag()
    {
        // The bag and the player both need a BoxCollider; this stops the carried bag from
        // colliding with its carrier.
        Physics.IgnoreCollision(GetComponent<BoxCollider>(), player.GetComponent<BoxCollider>());

        isPicked = true;

        // Kinematic so physics no longer moves the bag; the local pose set below is relative to
        // the mouth, so it must come after the reparenting.
        GetComponent<Rigidbody>().isKinematic = true;
        bagTransform.parent = player.GetComponent<PlayerController>().mouth;

        transform.localPosition = bagAttachPos;
        transform.localRotation = bagAttachRotation;

        Variables.isBagArea = false;
        GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();

        // The arrow controller sits on the first child of the AlignedArrow object; it is told to
        // choose a new target now that the bag is carried.
        GameObject.FindWithTag("AlignedArrow").transform.GetChild(0).GetComponent<ArrowDirectionController>().UpdateArrowTarget();
    }

    public void DropBag()
    {
        bagTransform.parent = null;
        Variables.pickedItem = null;
        // Cleared here: a finished quest is removed with the bag still on the spot, which sends no exit.
        Variables.isBagDropArea = false;
        // With player cleared, a new OnTriggerEnter must run before AttachBag can be called again.
        player = null;
        // Released after unparenting, so the bag falls from where it was carried.
        GetComponent<Rigidbody>().isKinematic = false;
        GameObject.FindWithTag("AlignedArrow").transform.GetChild(0).GetComponent<ArrowDirectionController>().HideArrow();

        // Challenge 1

        if (Variables.isChallengeOn && Variables.isChallenge1On)
        {
            // Only the first challenge flag that is on in this chain is examined; if that
            // challenge's step doesn't match, the drop does nothing further. Here
            // currentChallenge1 equal to 2 reports step 2 as done.
            if (UserPrefs.currentChallenge1.Equals(2))
            {
                isPicked = true;
                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(2);
                Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }

        // Challenge 3

        else if (Variables.isChallengeOn && Variables.isChallenge3On)
        {
            // Challenge 3 completes its bag step at step 4.
            if (UserPrefs.currentChallenge3.Equals(4))
            {
                isPicked = true;
                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(4);
                Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }

        // Challenge 5

        else if (Variables.isChallengeOn && Variables.isChallenge5On)
        {
            // Challenge 5 completes its bag step at step 0.
            if (UserPrefs.currentChallenge5.Equals(0))
            {
                isPicked = true;
                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(0);
                Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }

        // Challenge 8

        else if (Variables.isChallengeOn && Variables.isChallenge8On)
        {
            // Challenges 8, 9 and 10 each complete their bag step at step 1.
            if (UserPrefs.currentChallenge8.Equals(1))
            {
                isPicked = true;
                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(1);
                Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }

        // Challenge 9

        else if (Variables.isChallengeOn && Variables.isChallenge9On)
        {
            if (UserPrefs.currentChallenge9.Equals(1))
            {
                isPicked = true;
                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(1);
                Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }

        // Challenge 10
        else if (Variables.isChallengeOn && Variables.isChallenge10On)
        {
            if (UserPrefs.currentChallenge10.Equals(1))
            {
                isPicked = true;
                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();
                SingletonForScripts<ChallengeManager>.Instance.UpdateChallenge(1);
                Destroy(GameObject.FindGameObjectWithTag("Quest"));
            }
        }
    }

    /// <summary>
    /// The Player and Target checks are independent; player is recorded even while the bag is
    /// already carried.
    /// </summary>
    void OnTriggerEnter(Collider obj)
    {
        if (obj.CompareTag("Player"))
        {
            player = obj.transform;
            
            if (!isPicked)
            {
                Variables.isBagArea = true;
                Variables.pickedItem = bagTransform;
                // Unlike pickedItem, pickedItemCopy is not cleared on exit or on drop.
                Variables.pickedItemCopy = bagTransform;
                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().ShowTriggerButton();
            }
        }

        // Target is matched by object name, not by tag.
        if (obj.name.Equals("Target"))
        {
            Variables.isBagDropArea = true;
            GameObject.FindWithTag("Hud").GetComponent<EventHandler>().ShowTriggerButton();
        }
    }

    void OnTriggerExit(Collider obj)
    {
        if (obj.CompareTag("Player"))
        {
            GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();
            
            // While the bag is carried the references stay set; only an uncarried bag forgets the
            // player here.
            if (!isPicked)
            {
                Variables.pickedItem = null;
                player = null;
            }
        }

        if (obj.name.Equals("Target"))
        {
            Variables.isBagDropArea = false;
            GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideTriggerButton();
        }
    }

    void FinishTutorial()
    {
    }
}
