/*
 * Breaks a prop into pieces when the player hits it and scatters each piece briefly. A hit awards
 * score and calls ShatterTool at the contact point. startScatter pushes a piece with a small
 * random force for 0.1 seconds and destroys it 5 seconds later.
 */
using UnityEngine;

public class ShatterScatterScript : MonoBehaviour 
{
	ConstantForce cf;
	float requiredForce = 0.01f;
	// Use this for initialization
	void Start () 
	{

		cf = GetComponent<ConstantForce> ();
	}
	
    public void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.CompareTag ("Player")) {
			if( collision.relativeVelocity.magnitude >= requiredForce) {
				foreach (ContactPoint contact in collision.contacts) {
					// Uses the first contact that belongs to the colliding object and then breaks,
					// so each collision scores and shatters once.
					if (contact.otherCollider == collision.collider) {
						ScoreManager.AddScore(gameObject);
						GetComponent<ShatterTool>().Shatter(contact.point);
						break;
					}
				}
			}
		}
    }

	public void startScatter()
	{
		float x = Random.Range (-0.5f, 0.5f);
		// Vertical force is never negative, so pieces drift up or sideways but are not pushed
		// down.
		float y = Random.Range (0f, 0.5f);
		float z = Random.Range (-0.5f, 0.5f);
		cf.force = new Vector3 (x, y, z);
		Invoke ("stopScatter", 0.1f);
	}

	void stopScatter()
	{
		cf.force = Vector3.zero;


		Invoke ("removePieces", 5.0f);
	}

	void removePieces()
	{
		Destroy (gameObject);
	}
}
