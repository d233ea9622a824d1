/*
 * Platinum coin worth 30: it spins within 4 units of the player. On contact it adds its value to
 * the saved total, refreshes the HUD, and counts platinum pickups, requesting a respawn at every
 * second pickup. It then spawns its effect and hides.
 */
using UnityEngine;

public class CoinLevel3 : Coin {

	private Transform player;

	// Use this for initialization
	void Awake () {
		coinInitialize(30, transform);
	}

	void Start()
	{
		player = GameObject.FindWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(isActive)
		{
			if(Vector3.Distance(coinTransform.position, player.position) < 4f)
			{
				coinTransform.Rotate(0, rotationfactor * Time.deltaTime, 0);
			}
		}
	}
	
	void OnTriggerEnter (Collider obj)
	{
		if(obj.CompareTag("Player"))
		{
			// Saved at once, so the new total persists before any later step runs.
			UserPrefs.totalCoins += currencyValue;
			UserPrefs.Save();
			GameObject.FindWithTag("Hud").GetComponent<EventHandler>().UpdateLabels();
			// This counter is shared in Variables across all platinum coins, so pickups from
			// different coins add up toward the threshold of 2.
			Variables.platinumCoinsCollected++;
			SingeltonBase<SoundManager>.Instance.playCollectibleSound(2);
			
			// The platinum respawn triggers at 2 pickups, and the count starts again.
			if(Variables.platinumCoinsCollected >= 2)
			{
				Variables.platinumCoinsCollected = 0;
				GameObject.FindWithTag("Manager").GetComponent<CollectibleSpawnManager>().spawnPlatinumCoins();
			}
			
			showEffect();
			hideCoin();
		}
	}

	void OnBecameVisible() {
    	enabled = true;
	}
	
	void OnBecameInvisible() 
	{
    	enabled = false;
	}
}
