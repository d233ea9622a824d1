/*
 * On scene start, activates each NPC whose collider lies within 150 units of the object tagged
 * Player, and turns on its animator unless the object's name contains the tropical fish group
 * text.
 */
using UnityEngine;

public class NPCManager : MonoBehaviour
{
    private const float detectionSphereRadius = 150f;
    private const string tropicalFishGroup = "TropicalFishGroup";

    // Use this for initialization
    void Start()
    {
        GameObject player = GameObject.FindWithTag("Player");
        // Only colliders are detected, so an NPC without a collider in range stays inactive; a
        // missing Player object makes this throw.
        Collider[] coll = Physics.OverlapSphere(player.transform.position, detectionSphereRadius);
        for (int i = 0; i < coll.Length; i++)
        {
            if (coll[i].GetComponent<NPC>())
            {
                coll[i].GetComponent<NPC>().SetActiveStatus(true);
                if (!coll[i].name.Contains(tropicalFishGroup))
                {
                    coll[i].GetComponent<NPC>().GetNPCAnimation().ToggleAnimator(true);
                }
            }
        }
    }
}
