using UnityEngine;

public class RotateEffect : MonoBehaviour {

	private Transform particleTransform;
	private int rotationFactor;
	
	// Use this for initialization
	void Awake () {
		particleTransform = transform;
		
		// Range(0,2) returns 0 or 1, so the spin direction is a coin flip, at 60 degrees per
		// second either way.
		if(Random.Range(0,2) == 0)
		{
			rotationFactor = 60;
		}
		else
		{
			rotationFactor = -60;	
		}
	}
	
	// Update is called once per frame
	void Update () {
		particleTransform.Rotate(0, 0, rotationFactor * Time.deltaTime);
	}
}
