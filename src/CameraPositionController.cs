/*
 * Singleton that shows a fixed camera view for a challenge or the tutorial, then returns to the
 * player view. SetCameraPosition and SetTutorialCamera stop SmoothFollowOld, place the main
 * camera, hide the joystick and attack button, pause the game, and schedule ResetCamera after
 * cameraSwitchTime seconds. ResetCamera reverses these steps, snaps the camera to the player's
 * "EmptyBody" child, and advances the first tutorial step when it is active. Start must run first,
 * because it caches the references these calls use.
 */
using UnityEngine;

public class CameraPositionController : SingletonForScripts<CameraPositionController> {

	private const int cameraSwitchTime = 4;
	private const string originalCameraPos = "EmptyBody";
	
	public Transform[] quest1CameraPositions;
	public Transform[] quest2CameraPositions;
	public Transform[] quest3CameraPositions;
	public Transform[] quest4CameraPositions;
	public Transform[] quest5CameraPositions;
	public Transform[] quest6CameraPositions;
	public Transform[] quest7CameraPositions;
	public Transform[] quest8CameraPositions;
	public Transform[] quest9CameraPositions;
	public Transform[] quest10CameraPositions;
	public Transform tutorialCameraPosition;
	
	private Transform[][] cameraPositions;
	private SmoothFollowOld smoothFollow;
	private Transform player;
	private Transform originalCamera;
	
	void Start()
	{
		smoothFollow = Camera.main.GetComponent<SmoothFollowOld>();
		player = GameObject.FindWithTag("Player").transform;
		originalCamera = player.FindChild(originalCameraPos);
		// Rows are indexed by Variables.currentChallengeArea and columns by selectedChallengeID;
		// area 2 challenge 1 gives quest3CameraPositions[1].
		cameraPositions = new Transform[][]{quest1CameraPositions, quest2CameraPositions, quest3CameraPositions, quest4CameraPositions
											   , quest5CameraPositions, quest6CameraPositions, quest7CameraPositions, quest8CameraPositions, 
											   quest9CameraPositions, quest10CameraPositions};
	}

	public void SetCameraPosition()
	{
		// Following is disabled first so that its updates stop while the camera holds the fixed
		// view.
		smoothFollow.enabled = false;
		Camera.main.transform.position = cameraPositions[Variables.currentChallengeArea][Variables.selectedChallengeID].position;
		Camera.main.transform.rotation = cameraPositions[Variables.currentChallengeArea][Variables.selectedChallengeID].rotation;
		
		GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideJoystick();
		GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideAttackButton();
		GameObject.FindWithTag("Manager").GetComponent<PauseResume>().pauseGame();
		// Invoke calls ResetCamera by name after 4 seconds.
		Invoke("ResetCamera", cameraSwitchTime);
	}
	
	public void SetTutorialCamera()
	{
		smoothFollow.enabled = false;
		Camera.main.transform.position = tutorialCameraPosition.position;
		Camera.main.transform.rotation = tutorialCameraPosition.rotation;
		
		GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideJoystick();
		GameObject.FindWithTag("Hud").GetComponent<EventHandler>().HideAttackButton();
		GameObject.FindWithTag("Manager").GetComponent<PauseResume>().pauseGame();
		Invoke("ResetCamera", cameraSwitchTime);
	}
	
	public void ResetCamera()
	{
		smoothFollow.enabled = true;
		Camera.main.transform.position = originalCamera.position;
		Camera.main.transform.rotation = originalCamera.rotation;
		
		GameObject.FindWithTag("Hud").GetComponent<EventHandler>().ShowJoystick();
		GameObject.FindWithTag("Hud").GetComponent<EventHandler>().ShowAttackButton();
		GameObject.FindWithTag("Manager").GetComponent<PauseResume>().resumeGame();
		
		// Only while the tutorial is unfinished and tutorial 0 is selected: the tutorial is
		// advanced, the joystick blinks, and a design event is logged.
		if(!UserPrefs.isTutorialFinished && Variables.selectedTutorialID.Equals(0))
		{
			SingletonForScripts<ChallengeManager>.Instance.UpdateTutorial(0);
			GameObject.FindWithTag("Hud").GetComponent<EventHandler>().BlinkJoystick();
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:PullJoyStick");
		}
	}
	
}
