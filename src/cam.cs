/*
 * Moves the camera in a timed sequence, started through Coroutine_camera. It puts the camera at
 * its starting position, waits five seconds, jumps to second_player with zero rotation and slides
 * along z, then returns to the start and slides along z again. Awake records the starting position
 * from the transform and finds the Player-tagged object. Both loops share lerpPercentage: the
 * first raises it to 100, and the second counts it back down from wherever the first stopped.
 */
using UnityEngine;
using System.Collections;

public class cam : MonoBehaviour {


	public Transform Player;
	public Transform second_player;

	Vector3 cameraOriginalPosition;
	Vector3 cameraOriginalrotation;
	Vector3 positionChange;
	Vector3 newPositon;
	float lerpPercentage = 0.0f;
	float PositionX=0f;
	float PositionY=0f;
	float PositionZ=0f;

	float CPositionX=0f;
	float CPositionY=0f;
	float CPositionZ=0f;

	public bool flag=true;


	// Use this for initialization
	void Awake () {
		Player = GameObject.FindGameObjectWithTag("Player").transform;

		// Storing Original Camera Postion Values

		cameraOriginalPosition.x = transform.position.x;
		cameraOriginalPosition.y = transform.position.y;
		cameraOriginalPosition.z = transform.position.z;


		cameraOriginalrotation.x = transform.rotation.x;
		cameraOriginalrotation.y = transform.rotation.y;
		cameraOriginalrotation.z = transform.rotation.z;

		// Calculate A intial position change 
		positionChange.x = second_player.position.x-cameraOriginalPosition.x;
		positionChange.y = second_player.position.y-cameraOriginalPosition.y;
		positionChange.z = second_player.position.z-cameraOriginalPosition.z;




	
	}
	
	public void Coroutine_camera () {
		Debug.Log("jordan in switch camera");
		StartCoroutine(SwitchCamera());

	}

	public IEnumerator SwitchCamera()
	{
		// Setting Camera to Original Postion
		PositionX = cameraOriginalPosition.x;
		PositionY = cameraOriginalPosition.y;
		PositionZ = cameraOriginalPosition.z;
		transform.position = new Vector3(PositionX,PositionY,PositionZ);



		// Waits for 5 seconds
		yield return new WaitForSeconds(5);


		// Storing Second player Original Position
		CPositionX = second_player.position.x;
		CPositionY = second_player.position.y;
		CPositionZ = second_player.position.z;
		transform.position = new Vector3(CPositionX,CPositionY,CPositionZ);


		// Setting Camera rotation to Zero 
		transform.rotation = Quaternion.Euler(0,0,0);
		yield return new WaitForFixedUpdate();

		// Loop for Smootly switch cameras
		while(lerpPercentage < 100)
		{
			// Lerp the Postion away from second player's position along z
			PositionX = Mathf.Lerp(CPositionX,CPositionX,lerpPercentage/100);
			PositionY = Mathf.Lerp(CPositionY,CPositionY,lerpPercentage/100);
			PositionZ = Mathf.Lerp(CPositionZ,CPositionZ+10,lerpPercentage/100);

			transform.position = new Vector3(PositionX,PositionY,PositionZ);
			lerpPercentage += 10*Time.deltaTime;


			// Wait for fixed frame update
			yield return new WaitForFixedUpdate();


		}

		// Setting Camera back to original position
		PositionX = cameraOriginalPosition.x;
		PositionY = cameraOriginalPosition.y;
		PositionZ = cameraOriginalPosition.z;
		transform.position = new Vector3(PositionX,PositionY,PositionZ);

		yield return new WaitForFixedUpdate();
		// The blend value falls from 1 toward 0, so z moves from the starting z-3 up to the
		// starting z+5; at 50 it is the starting z+1.
		while(lerpPercentage > 0)
		{
			PositionX = Mathf.Lerp(cameraOriginalPosition.x,cameraOriginalPosition.x,lerpPercentage/100);
			PositionY = Mathf.Lerp(cameraOriginalPosition.y,cameraOriginalPosition.y,lerpPercentage/100);
			PositionZ = Mathf.Lerp(cameraOriginalPosition.z+5,cameraOriginalPosition.z-3,lerpPercentage/100);

			transform.position = new Vector3(PositionX,PositionY,PositionZ);
			lerpPercentage -= 10*Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}
		
		
	}
}
