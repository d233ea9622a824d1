/*
 * Trigger component that checks for a Player-tagged collider entering; the handler performs no
 * action.
 */
using UnityEngine;

public class FindItemController : MonoBehaviour {
    private int itemID;
	// Use this for initialization
	void Awake ()
    {
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.CompareTag("Player"))
        {
            
        }
    }
}
