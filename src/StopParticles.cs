/*
 * Stops this particle system 3 seconds after the object wakes; Stop halts emission and lets live
 * particles finish.
 */
using UnityEngine;

public class StopParticles : MonoBehaviour {

	private const float stopTime = 3.0f;
	private ParticleSystem successEffect;

	// Use this for initialization
	void Awake () {
		successEffect = GetComponent<ParticleSystem>();
	
		Invoke("stopParticles", stopTime);
	}
	
	void stopParticles()
	{
		successEffect.Stop();
	}
}
