/*
 * Uses the same arrow show, hide and point cycle, but finds targets by hierarchy and tag instead
 * of by distance. EnableHintArrow takes the child of the object tagged "Quest" whose name comes
 * from Constants.ARROW_TARGETS for the current area and challenge, then shows the arrow.
 * UpdateArrowTarget switches to the object tagged "Target", and LateUpdate turns the arrow toward
 * the current target while the renderer is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowDirectionController : MonoBehaviour {

	private GameObject arrow;
	private GameObject[] allObjects;
	private SortedDictionary<float, GameObject> targets;
	private GameObject currTarget;
	private MeshRenderer arrowRend;
	private GameObject player;
	
	void Start () {
		
		arrow = GameObject.FindWithTag("AlignedArrow");
		
		if(arrow != null)
		{
			arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
			arrowRend.enabled = false;	
		}
		
		targets = new SortedDictionary<float, GameObject>();
		allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		player = GameObject.FindWithTag("Player");
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(arrow != null && arrowRend.enabled == true && currTarget != null)
		{
			arrow.transform.LookAt(currTarget.transform.position);
		}
	}
	
	public void EnableHintArrow()
	{
		if(arrow == null)
		{
			arrow = GameObject.FindWithTag("AlignedArrow");
			arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
		}
		
		if(player == null)
		{
			player = GameObject.FindWithTag("Player");
		}
		
		Variables.hintActive = true;
		
		GameObject go = GameObject.FindGameObjectWithTag("Quest");
		// Transform.Find looks only under the Quest object, so the target must be its child with
		// that name.
		currTarget = go.transform.Find(Constants.ARROW_TARGETS[Variables.areaID][Variables.selectedChallengeID]).gameObject;

		
		arrowRend.enabled = true;
	}
	
	public void HideArrow()
	{
		if(arrow == null)
		{
			arrow = GameObject.FindWithTag("AlignedArrow");
			arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
		}
		
		Variables.hintActive = false;
		arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
		arrowRend.enabled = false;
	}
	
	public void UpdateArrowTarget()
	{
		arrowRend.enabled = true;
		// The renderer is enabled before the lookup, so LateUpdate still skips rotating while no
		// "Target" object exists.
		currTarget = GameObject.FindGameObjectWithTag("Target") ;
	}

    /// <summary>
    /// True for areas 0 to 3 with challenges 0 to 4, or area 5 with challenge 4; area 2 challenge 3
    /// gives true, area 4 challenge 0 gives false.
    /// </summary>
    private bool isFetchingQuest()
    {
        if (((Variables.areaID >= 0 && Variables.areaID <= 3) && (Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 4)) ||
           (Variables.areaID == 5 && Variables.selectedChallengeID == 4))
        {
            return true;
        }
        return false;
    }
}
