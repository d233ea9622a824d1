using UnityEngine;

public class CoinLevel1 : Coin {

	private Transform player;
	
	// Use this for initialization
	void Awake () {
		// A bronze coin is worth 10; Awake sets the value before any trigger can fire.
		coinInitialize(10, transform);
	}
	
	void Start()
	{
		player = GameObject.FindWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(isActive)
		{
			// Spins only while the player is within 4 units.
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
			UserPrefs.totalCoins += currencyValue;
			// Saved on every pickup so the currency total survives a quit.
			UserPrefs.Save();
			GameObject.FindWithTag("Hud").GetComponent<EventHandler>().UpdateLabels();
			Variables.bronzeCoinsCollected++;
			SingeltonBase<SoundManager>.Instance.playCollectibleSound(0);
			
			// Once 5 bronze coins are collected a respawn is requested, and the count starts again.
			if(Variables.bronzeCoinsCollected >= 5)
			{
				Variables.bronzeCoinsCollected = 0;
				GameObject.FindWithTag("Manager").GetComponent<CollectibleSpawnManager>().spawnBronzeCoins();
			}
			
			showEffect();
			hideCoin();
		}
	}

	void OnBecameVisible() {
    	// The script runs only while the coin is on screen, so off-screen coins cost no
    	// LateUpdate.
    	enabled = true;
	}
	
	void OnBecameInvisible() 
	{
    	enabled = false;
	}
}
