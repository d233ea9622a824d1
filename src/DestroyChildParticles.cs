/*
 * Destroys the parent object once this particle system has no live particles, checked every frame.
 */
using UnityEngine;

public class DestroyChildParticles : MonoBehaviour {

	void LateUpdate () {
		
		if(GetComponent<ParticleSystem>().IsAlive() == false)
		{
			Destroy(transform.parent.gameObject);
		}
	}
}
