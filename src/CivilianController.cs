using UnityEngine;

public class CivilianController : NPCAlly
{
	
	private bool isBusy;
	
	void Awake ()
	{
		InitializeComponents ();
		// Passes 0.07 as the turn speed given to lookAtTarget.
		SetParameters (0.01f, 0.07f);
		isBusy = false;
	}
	
	void FixedUpdate ()
	{
		if (!isBusy && isActive) {
			Navigate ();
		}
	}
	
	/// <summary>
	/// Hides the base method with the same behavior.
	/// </summary>
	public void SetActiveStatus(bool toggleActive){
		isActive = toggleActive;
	}	
	
	void OnTriggerEnter (Collider obj)
	{		
		if (obj.transform.Equals (wayPoints [wayPointIndex])) {
			wayPointIndex++;
			// Stops on reaching the last waypoint and resets the index to 0, but isBusy then keeps it
			// idle for good.
			if (wayPointIndex.Equals (wayPoints.Length)) {
				isBusy = true;
				wayPointIndex = 0;
				NPCAnim.IdleAnimation();
			}
		}
		
		// Walks only while inside the trigger collider named DetectionSphere.
		if (obj.name.Equals ("DetectionSphere")) {
			SetActiveStatus(true);
		}
	}
	
	void OnTriggerExit (Collider obj)
	{		
		
		if (obj.name.Equals ("DetectionSphere")) {
			SetActiveStatus(false);
		}
	}
	
}
