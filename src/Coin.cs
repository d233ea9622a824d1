/*
 * Base for coin pickups: coinInitialize loads the effect prefab, sets the collider and value
 * through Collectible, stores the transform, and marks the coin active. hideCoin and showCoin
 * switch the active flag, the collider and both child meshes together, so a hidden coin can be
 * neither seen nor collected. showEffect spawns the effect at the coin.
 */
using UnityEngine;

public class Coin : Collectible {

	protected GameObject coinEffect;
	protected Transform coinTransform;
	protected bool isActive;
	
	public void coinInitialize(int coinValue, Transform coinTra)
	{
		coinEffect = (GameObject)Resources.Load("Effects/CoinEffect");
		initializeParameters(coinValue);
		coinTransform = coinTra;
		isActive = true;
	}

	public override void showEffect()
	{
		Instantiate(coinEffect, coinTransform.position, coinEffect.transform.rotation);
	}
	
	public void hideCoin()
	{
		isActive = false;
		collectibleCollider.enabled = false;
		// The two child objects named here must exist under the coin.
		coinTransform.FindChild("pCylinder1").GetComponent<MeshRenderer>().enabled = false;
		coinTransform.FindChild("pPlane1").GetComponent<MeshRenderer>().enabled = false;
	}
	
	public void showCoin()
	{
		isActive = true;
		collectibleCollider.enabled = true;
		coinTransform.FindChild("pCylinder1").GetComponent<MeshRenderer>().enabled = true;
		coinTransform.FindChild("pPlane1").GetComponent<MeshRenderer>().enabled = true;
	}
	
}
