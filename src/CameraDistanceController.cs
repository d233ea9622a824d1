/*
 * Eases the shared Variables.cameraDistance, starting at 7, at one unit per second: it rises
 * toward 7 while the IsLocomotion flag is set and falls toward 6 otherwise, so it can pass a bound
 * by one frame's step.
 */
using UnityEngine;

public class CameraDistanceController : MonoBehaviour {

    Animator playerAnim;
	// Use this for initialization
	void Start () {
        playerAnim = this.GetComponent<Animator>();
        Variables.cameraDistance = 7f;
	}
	
	// Update is called once per frame
	void Update () {
        if (playerAnim.GetBool("IsLocomotion"))
        {
            if (Variables.cameraDistance < 7f)
                Variables.cameraDistance += Time.deltaTime;
        }
        else
        {
            if (Variables.cameraDistance > 6f)
                Variables.cameraDistance -= Time.deltaTime;
        }
	}
}
