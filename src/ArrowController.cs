/*
 * Points a tagged arrow at a hint target picked from the scene by the area and challenge IDs in
 * Variables. Start caches the arrow, its first child's renderer (hidden) and the player.
 * EnableHintArrow chooses the target and shows the renderer, LateUpdate turns the arrow toward it
 * while shown, HideArrow hides it, and UpdateArrowTarget moves to another target. For the listed
 * area/challenge pairs, matching objects are kept in a SortedDictionary keyed by distance to the
 * player, so the nearest comes first and later updates step outward.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ArrowController : MonoBehaviour {

	private GameObject arrow;
	private GameObject[] allObjects;
	/// <summary>
	/// Keys are distances from the player, kept in ascending order, so First() is always the
	/// nearest stored object.
	/// </summary>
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
		// LateUpdate runs after every Update, so the arrow faces the target using positions
		// already moved this frame.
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
		
		allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		
		// These pairs collect every object with the exact target name and pick the nearest; any
		// other pair takes the first object named either the target or the target plus "(Clone)",
		// which Unity adds to instantiated copies.
		if((Variables.areaID == 0 && Variables.selectedChallengeID == 1) || (Variables.areaID == 0 && Variables.selectedChallengeID == 4) ||
			(Variables.areaID == 1 && Variables.selectedChallengeID == 2) || (Variables.areaID == 2 && Variables.selectedChallengeID == 0)
			|| (Variables.areaID == 4 && Variables.selectedChallengeID == 0) || (Variables.areaID == 4 && Variables.selectedChallengeID == 1)
			|| (Variables.areaID == 5 && Variables.selectedChallengeID == 0) 
			|| (Variables.areaID == 6 && Variables.selectedChallengeID == 5) || (Variables.areaID == 6 && Variables.selectedChallengeID == 6)
			|| (Variables.areaID == 6 && Variables.selectedChallengeID == 7) || (Variables.areaID == 6 && Variables.selectedChallengeID == 8)
			|| (Variables.areaID == 6 && Variables.selectedChallengeID == 9) || (Variables.areaID == 6 && Variables.selectedChallengeID == 10))
		{
			// Clearing drops entries from an earlier hint so an old object cannot be picked again.
			targets.Clear();
			
			foreach (GameObject go in allObjects)
			{
				 if(go != null && go.name.Equals(Constants.ARROW_TARGETS[Variables.areaID][Variables.selectedChallengeID]))
				 {
					 targets.Add(Vector3.Distance(player.transform.position, go.transform.position), go);
				 }
			}
			
			// With matches at distances 7.5 and 3.2, the object at 3.2 becomes the target.
			currTarget = targets.First().Value; 
		}
		else
		{
			string targetName = Constants.ARROW_TARGETS[Variables.areaID][Variables.selectedChallengeID];
			string cloneTarget = targetName + "(Clone)";
			// Reset so that, when no object matches, currTarget stays null and the renderer is
			// switched off below.
			currTarget = null;
			foreach (GameObject go in allObjects)
			{
				if(go != null)
				{
					if(go.name.Equals(targetName) || go.name.Equals(cloneTarget))
					{
						currTarget = go;
						break;
					}
				}
			}
		}

		
		// No arrow when no object matched.
		arrowRend.enabled = currTarget != null;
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
	
	/// <summary>
	/// Area 0 challenge 5 retargets to the first object named "Man", area 4 challenges 0 and 1 to
	/// the one named "11"; other pairs advance through the distance-sorted list built by
	/// EnableHintArrow.
	/// </summary>
	public void UpdateArrowTarget()
	{
		if(Variables.areaID == 0 && Variables.selectedChallengeID == 5)
		{
			allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];

			foreach (GameObject go in allObjects)
            {
				if(go.name.Equals("Man"))
				{
					currTarget = go;
					break;
				}
            }
		}
		else if((Variables.areaID == 4 && Variables.selectedChallengeID == 0) || (Variables.areaID == 4 && Variables.selectedChallengeID == 1))
		{
			allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];

			foreach (GameObject go in allObjects)
            {
				if(go.name.Equals("11"))
				{
					currTarget = go;
					break;
				}
            }
		}
		else
		{
			// With keys 3.2 and 7.5, 3.2 is removed and the object at 7.5 becomes the target;
			// distances are not recomputed, so the order reflects positions when the hint was
			// enabled.
			targets.Remove(targets.First().Key);
			currTarget = targets.First().Value; 
		}
	}
}
