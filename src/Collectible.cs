/*
 * Base for pickups that holds the collider, value and spin speed; initializeParameters must run
 * before the collider is used.
 */
using UnityEngine;

public class Collectible : MonoBehaviour {

	protected SphereCollider collectibleCollider;
	protected int currencyValue;
	protected int rotationfactor;
	
	public virtual void showEffect(){}
	
	public SphereCollider accessCollider { get { return collectibleCollider; } }
	
	public void initializeParameters(int value)
	{
		collectibleCollider = GetComponent<SphereCollider>();
		// In degrees per second when scaled by Time.deltaTime.
		rotationfactor = 80;
		currencyValue = value;
	}
}
