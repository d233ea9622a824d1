/*
 * Swings the object between 150 and 210 degrees about Y with iTween, taking five seconds each way.
 * A left click whose raycast first hits a Player-tagged collider plays cat sound 0.
 */
using UnityEngine;
using System.Collections;

public class CatRotateScript : MonoBehaviour {
    Vector3 lowerAngle;
    Vector3 higherAngle;
    /// <summary>
    /// Starts true because Start begins the low-to-high tween, so the first completion turns the
    /// object back toward 150.
    /// </summary>
    bool lowToHigh = true;
    float time = 5f;
    Hashtable argsLtoH;
    Hashtable argsHtoL;

    void Start () {

        lowerAngle = new Vector3(0f, 150f, 0f);
        higherAngle = new Vector3(0f, 210f, 0f);
        argsLtoH = new Hashtable();
        argsLtoH.Add("time", time);
        argsLtoH.Add("rotation", higherAngle);
        argsLtoH.Add("easetype", iTween.EaseType.linear);
        argsLtoH.Add("oncomplete", "CatRotationComplete");

        argsHtoL = new Hashtable();
        argsHtoL.Add("time", time);
        argsHtoL.Add("rotation", lowerAngle);
        argsHtoL.Add("easetype", iTween.EaseType.linear);
        argsHtoL.Add("oncomplete", "CatRotationComplete");

        iTween.RotateTo(this.gameObject, argsLtoH);
        
    }

    /// <summary>
    /// iTween calls this by name through each tween's "oncomplete" key. It flips lowToHigh and
    /// starts the opposite tween, so the swing repeats for as long as the object exists.
    /// </summary>
    void CatRotationComplete ()
    {
        if (lowToHigh)
        {
            lowToHigh = false;
            iTween.RotateTo(this.gameObject, argsHtoL);
        }
        else {
            lowToHigh = true;
            iTween.RotateTo(this.gameObject, argsLtoH);
        }
    }

    void Update (){
	        
            if(Input.GetMouseButtonDown(0))
		{
			Ray ray;
			RaycastHit hit;
			// Needs a camera tagged MainCamera, because Camera.main is null without one.
			ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		
			// Only the nearest collider counts, so a Player hidden behind another collider plays
			// no sound.
			if(Physics.Raycast(ray,out hit))
			{
				GameObject hitObj=hit.collider.gameObject;
				if(hitObj.CompareTag("Player"))  
                {
                    SingeltonBase<SoundManager>.Instance.playCatSound(0);
				}
			}
		}
    }
}
