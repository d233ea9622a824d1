/*
 * Gem worth 1 that starts inactive until showGem is called, and spins while the player is within 3
 * units. On player contact it adds to the saved gem total, writes that total into the HUD text
 * tagged lbl_GemsHUD, and counts pickups, requesting a respawn at every second one. It then spawns
 * its effect and hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gem : Collectible {

	private Transform gemTransform;
	private Transform player;
	private bool isActive;

	// Use this for initialization
	void Awake () {
		initializeParameters(1);
		gemTransform = transform;
		// The flag alone starts false here; the collider and mesh keep their scene settings until
		// hideGem or showGem runs.
		isActive = false;
	}

	void Start()
	{
		player = GameObject.FindWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(isActive)
		{
			// The radius is 3 here, while coins use 4.
			if(Vector3.Distance(gemTransform.position, player.position) < 3f)
			{
				gemTransform.Rotate(0, rotationfactor * Time.deltaTime, 0);
			}
		}
	}
	
	void OnTriggerEnter (Collider obj)
	{
		if(obj.CompareTag("Player"))
		{
			UserPrefs.totalGems += currencyValue;
			UserPrefs.Save();
			Variables.gemsCollected++;
			GameObject.FindWithTag("lbl_GemsHUD").GetComponent<Text>().text = UserPrefs.totalGems.ToString();
			SingeltonBase<SoundManager>.Instance.playCollectibleSound(3);
			
			// Respawn is requested once 2 gems are collected, and the count starts again.
			if(Variables.gemsCollected >= 2)
			{
				Variables.gemsCollected = 0;
				GameObject.FindWithTag("Manager").GetComponent<CollectibleSpawnManager>().spawnGems();
			}
			
			showEffect();
			hideGem();
		}
	}

	void hideGem()
	{
		isActive = false;
		collectibleCollider.enabled = false;
		gemTransform.GetComponent<MeshRenderer>().enabled = false;
	}
	
	public void showGem()
	{
		isActive = true;
		collectibleCollider.enabled = true;
		gemTransform.GetComponent<MeshRenderer>().enabled = true;
	}

	public override void showEffect()
	{
		// The effect is loaded from Resources on each pickup rather than cached.
		Instantiate(Resources.Load("Effects/GemEffect"), gemTransform.position, Quaternion.identity);
	}
	
	void OnBecameVisible() {
    	enabled = true;
	}
	
	void OnBecameInvisible() 
	{
    	enabled = false;
	}
}
