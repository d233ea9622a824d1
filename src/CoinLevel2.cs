/*
 * Gold coin worth 15: it spins while the player is within 4 units. When the player touches it, it
 * adds its value to the saved total, refreshes the HUD, and counts gold pickups, requesting a
 * respawn at every third pickup. It then plays its effect and hides itself.
 */
using UnityEngine;

public class CoinLevel2 : Coin {

	private Transform player;

	// Use this for initialization
	void Awake () {
		coinInitialize(15, transform);
	}

	void Start()
	{
		player = GameObject.FindWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(isActive)
		{
			// Distance is measured each frame, so spinning starts and stops as the player crosses
			// 4 units.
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
			// The total is saved right away, so the pickup persists even if the session ends next.
			UserPrefs.totalCoins += currencyValue;
			UserPrefs.Save();
			GameObject.FindWithTag("Hud").GetComponent<EventHandler>().UpdateLabels();
			Variables.goldCoinsCollected++;
			SingeltonBase<SoundManager>.Instance.playCollectibleSound(1);
			
			// The gold respawn triggers at 3 pickups, and the count starts again.
			if(Variables.goldCoinsCollected >= 3)
			{
				Variables.goldCoinsCollected = 0;
				GameObject.FindWithTag("Manager").GetComponent<CollectibleSpawnManager>().spawnGoldCoins();
			}
			
			showEffect();
			hideCoin();
		}
	}

	/// <summary>
	/// The component is enabled only while a camera sees the renderer, which stops the off-screen
	/// spin; trigger messages still reach disabled MonoBehaviours.
	/// </summary>
	void OnBecameVisible() {
    	enabled = true;
	}
	
	void OnBecameInvisible() 
	{
    	enabled = false;
	}
}
