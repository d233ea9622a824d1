/*
 * Resets the per-run collectible counters and, at Start, reveals a random subset of the scene's
 * pre-placed coins and gems. Each spawn method walks its array in order, shows an item on a coin
 * flip and stops at a fixed cap.
 */
using UnityEngine;

public class CollectibleSpawnManager : MonoBehaviour {

	public GameObject[] coinsBronze;

	public GameObject[] coinsGold;

	public GameObject[] coinsPlatinum;

	public GameObject[] gems;

	void Start () {
		UserPrefs.Load ();

		Variables.bronzeCoinsCollected = 0;
		Variables.goldCoinsCollected = 0;
		Variables.platinumCoinsCollected = 0;
		Variables.gemsCollected = 0;

		spawnBronzeCoins ();
		spawnGoldCoins ();
		spawnPlatinumCoins ();
		spawnGems ();


	}

	public void spawnBronzeCoins(){
		int count = 0;
		// Random.Range(0, 2) returns 0 or 1, so each slot has an even chance. Later slots are
		// reached only while the cap is unmet, and fewer than five show when the flips or the
		// array run short.
		for (int i = 0; i < coinsBronze.Length; i++) {
			int x = Random.Range (0, 2);
			if (x == 0) {
				coinsBronze [i].GetComponent<Coin> ().showCoin ();
				count++;
			}
			if (count == 5)
				break;
		}
	}
	

	public void spawnGoldCoins(){
		int count = 0;
		for (int i = 0; i < coinsGold.Length; i++) {
			int x = Random.Range (0, 2);
			if (x == 0) {
				coinsGold [i].GetComponent<Coin>().showCoin();
				count++;
			}
			if (count == 3)
				break;
		}
	}

	public void spawnPlatinumCoins(){
		int count = 0;
		for (int i = 0; i < coinsPlatinum.Length; i++) {
			int x = Random.Range (0, 2);
			if (x == 0) {
				coinsPlatinum [i].GetComponent<Coin>().showCoin();
				count++;
			}
			if (count == 2)
				break;
		}
	}

	public void spawnGems(){
		int count = 0;
		for (int i = 0; i < gems.Length; i++) {
			int x = Random.Range (0, 2);
			if (x == 0) {
				gems [i].GetComponent<Gem>().showGem();
				count++;
			}
			if (count == 2)
				break;
		}
	}
}
