/*
 * Eases a camera transform between its starting local pose and an offset pose through one shared
 * percentage. Awake records the original local position and rotation. OnCollisionCameraSwitch
 * raises lerpPercentage toward 100 and OnNoCollisionCameraSwitch lowers it toward 0, and each step
 * applies the position and X-rotation offsets scaled by it. Because both coroutines read and write
 * the same lerpPercentage, a reversal starts from wherever the other left off.
 */
using UnityEngine;
using System.Collections;

public class CameraCollisionController : MonoBehaviour {
	
	private Vector3 cameraOriginalPosition;
	private Vector3 cameraOriginalRotation;
	
	public Transform cameraBodyTransform;
	public Transform cameraBodyUpTranform;
	public Transform cameraBodyCloseUpTransform;
	private Transform playerTransform;
	private int cameraSwitchSpeed;
	
	private float positionX;
	private float positionChangeX;
	
	private float positionY;
	private float positionChangeY;
	
	private float positionZ;
	private float positionChangeZ;
	
	private float rotationX;
	private float rotationChangeX;
	
	/// <summary>
	/// 0 means the original pose and 100 means the full offset.
	/// </summary>
	private float lerpPercentage;
	
	void Awake()
	{
		cameraOriginalPosition = cameraBodyTransform.localPosition;
		cameraOriginalRotation = cameraBodyTransform.transform.localEulerAngles;
		cameraSwitchSpeed = 300;
		lerpPercentage = 0.0f;
	}
	
	IEnumerator OnCollisionCameraSwitch()
	{
		while(lerpPercentage < 100.0f)
		{
			// At speed 300 and a delta of 0.02, each step adds 6, so about 17 steps reach 100;
			// overshoot past 100 is harmless because Mathf.Lerp clamps its t to 0..1.
			lerpPercentage += Time.deltaTime * cameraSwitchSpeed;
			
			positionX = Mathf.Lerp(cameraOriginalPosition.x, (cameraOriginalPosition.x + positionChangeX), (lerpPercentage / 100.0f));
			positionY = Mathf.Lerp(cameraOriginalPosition.y, (cameraOriginalPosition.y + positionChangeY), (lerpPercentage / 100.0f));
			positionZ = Mathf.Lerp(cameraOriginalPosition.z, (cameraOriginalPosition.z + positionChangeZ), (lerpPercentage / 100.0f));
			
			// Only X rotation is interpolated; Y and Z are copied from the current angles.
			rotationX = Mathf.Lerp(cameraOriginalRotation.x, (cameraOriginalRotation.x + rotationChangeX), (lerpPercentage / 100.0f));
			
			cameraBodyTransform.localPosition = new Vector3(positionX, positionY, positionZ);
			cameraBodyTransform.localEulerAngles = new Vector3(rotationX, cameraBodyTransform.localEulerAngles.y,
																cameraBodyTransform.localEulerAngles.z);
			// Resumes after each physics step, so the motion advances once per fixed update.
			yield return new WaitForFixedUpdate();
		}
	}
	
	IEnumerator OnNoCollisionCameraSwitch()
	{
		while(lerpPercentage > 0.0f)
		{
			lerpPercentage -= Time.deltaTime * cameraSwitchSpeed;
			
			positionX = Mathf.Lerp(cameraOriginalPosition.x, (cameraOriginalPosition.x + positionChangeX), (lerpPercentage / 100.0f));
			positionY = Mathf.Lerp(cameraOriginalPosition.y, (cameraOriginalPosition.y + positionChangeY), (lerpPercentage / 100.0f));
			positionZ = Mathf.Lerp(cameraOriginalPosition.z, (cameraOriginalPosition.z + positionChangeZ), (lerpPercentage / 100.0f));
			
			rotationX = Mathf.Lerp(cameraOriginalRotation.x, (cameraOriginalRotation.x + rotationChangeX), (lerpPercentage / 100.0f));
			
			cameraBodyTransform.localPosition = new Vector3(positionX, positionY, positionZ);
			cameraBodyTransform.localEulerAngles = new Vector3(rotationX, cameraBodyTransform.localEulerAngles.y,
																cameraBodyTransform.localEulerAngles.z);
			yield return new WaitForFixedUpdate();
		}
	}

	void OnTriggerEnter (Collider obj)
	{
	}

	void OnTriggerExit (Collider obj)
	{
	}
}
