/*
 * Handles the buy popup for the selected player. Confirming with enough coins spends them, unlocks
 * the player, saves, and refreshes the selection menu's PlayerBuyController. With too few coins it
 * starts an in-app package purchase instead, and any other button closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using com.brilaro.maths;
using com.brilaro.core;
using com.brilaro.player;
using com.brilaro.analytics;

public class BuyPopUpController : MonoBehaviour 
{
	bool isSourcePlayBtn;
	public bool IsSourcePlayBtn{
		set{ isSourcePlayBtn = value; }
		get{ return isSourcePlayBtn;}
	}
	public void onBtnClick(GameObject sender)
	{
		if (sender.name.Equals ("btn_Yes")) {
			// Example: with 3000 coins and a price of 2950, the player unlocks and 50 coins
			// remain. When coins are short the popup stays open.
			if (UserPrefs.totalCoins >= Constants.PLAYER_PRICES [UserPrefs.playerID]) {
				UserPrefs.totalCoins -= Constants.PLAYER_PRICES [UserPrefs.playerID];
				UserPrefs.playerUnlockArray [UserPrefs.playerID] = true;
				UserPrefs.Save ();
				//LOG ANALYTICS
				SingeltonBase<GAManager>.Instance.LogDesignEvent ("PlayerSelection:"+UserPrefs.playerID);
				// Needs an object tagged PlayerSelectionMenu in the scene; its labels and buttons
				// still show the pre-purchase state until these three calls run.
				PlayerBuyController buyController=GameObject.FindGameObjectWithTag("PlayerSelectionMenu").GetComponent<PlayerBuyController>();
				buyController.setButtonsStatus();
				buyController.setBuyPanel();
				buyController.setTotalCoins();
				destroyBuyMenu();
				// The creator of the popup sets this flag, so only a popup opened from Play moves
				// on to the next menu after buying.
				if(isSourcePlayBtn)
					SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
			} else {
				
				purchasePackage();
			}
		} else {
			destroyBuyMenu ();
		}

	}

	void destroyBuyMenu(){

		Destroy(GameObject.FindWithTag("BuyPopup"));
		Resources.UnloadUnusedAssets ();
	}
    void purchasePackage()
    {
		// Chooses the first tier whose limit covers the price: a price of 2000 buys the 2950
		// package. A price above 6550 starts no purchase.
		if (Constants.PLAYER_PRICES [UserPrefs.playerID] <= 1250) {
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.policedog.simulator3d.1250coins");
		} else if ( Constants.PLAYER_PRICES [UserPrefs.playerID] <= 2950) {
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.policedog.simulator3d.2950coins");
		} else if( Constants.PLAYER_PRICES [UserPrefs.playerID] <= 6550) {
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.policedog.simulator3d.6550coins");
		}
	}



}
