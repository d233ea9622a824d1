/*
 * Handles the store menu's buttons by GameObject name. Package buttons pass a product identifier
 * to GameManager.PurchasePackage. Back destroys the menu, restores the previous game state and
 * restarts the menu. Start fills the coins label, and UpdateCoinsGems refreshes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreMenuListener : MonoBehaviour
{
	GameObject coinsLabel;
	GameObject gemsLabel;
	GameObject PurchasePanel;


	void Start ()
	{
		// The label is found by tag only here, so UpdateCoinsGems depends on Start having run
		// first.
		coinsLabel = GameObject.FindWithTag ("lbl_CoinsStoreMenu");
		coinsLabel.GetComponent < Text >().text = UserPrefs.totalCoins.ToString ();
	}
   
	public void BtnOnClick ()
	{
		if (name.Equals ("btn_Package1")) {
			SingeltonBase< GameManager >.Instance.PurchasePackage ("com.brilaro.policedog.simulator3d.1250coins");
		} else if (name.Equals ("btn_Package2")) {
			SingeltonBase< GameManager >.Instance.PurchasePackage ("com.brilaro.policedog.simulator3d.2950coins");
		} else if (name.Equals ("btn_Package3")) {
			SingeltonBase< GameManager >.Instance.PurchasePackage ("com.brilaro.policedog.simulator3d.6550coins");
		} else if (name.Equals ("btn_Package4")) {

			SingeltonBase< GameManager >.Instance.PurchasePackage ("com.brilaro.mermaid.gems35");

		} else if (name.Equals ("btn_Package5")) {

			SingeltonBase< GameManager >.Instance.PurchasePackage ("com.brilaro.mermaid.coins7500gems45");

		} else if (name.Equals ("btn_Back")) {
			Destroy (GameObject.FindWithTag ("StoreMenu"));
			Resources.UnloadUnusedAssets ();
			// Whether or not the previous state was CRASHED or TIMEOVER, the state returns to it
			// with a click sound, and MenuManager.StartMenu runs.
			if (SingeltonBase< GameManager >.Instance.GetPreviousGameState () != GameManager.GameState.CRASHED && SingeltonBase< GameManager >.Instance.GetPreviousGameState () != GameManager.GameState.TIMEOVER) {
				SingeltonBase< GameManager >.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase< GameManager >.Instance.GetPreviousGameState ());
				SingeltonBase< MenuManager >.Instance.StartMenu ();
			} else {
				SingeltonBase< GameManager >.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase< GameManager >.Instance.GetPreviousGameState ());
				SingeltonBase< MenuManager >.Instance.StartMenu ();
			}
		}
	}

	public void Removeads ()
	{
		// The flag is saved at once so it persists across sessions.
		UserPrefs.isIgnoreAds = true;
		UserPrefs.Save ();
	}

	public void UpdateCoinsGems ()
	{
		// Re-reads totalCoins into the label cached by Start.
		coinsLabel.GetComponent < Text >().text = UserPrefs.totalCoins.ToString ();
	}
}
