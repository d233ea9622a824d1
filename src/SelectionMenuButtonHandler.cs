/*
 * Routes the selection menu buttons. Back closes any open buy popup, saves prefs and returns to
 * the previous menu. Play advances when the selected player is unlocked and otherwise opens the
 * buy popup. Store logs an analytics event, destroys the selection menu and switches the game to
 * the store state.
 */
using UnityEngine;
using com.brilaro.analytics;
using com.brilaro.core;
using MoPub;
using System;


public class SelectionMenuButtonHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void onBtnClick(GameObject sender)
	{
		if (sender.name.Equals ("btn_Back")) {
			GameObject buyPopup = GameObject.FindWithTag("BuyPopup");
			// Back may be pressed while the buy popup is open, so the popup is removed before
			// leaving the menu.
			if(buyPopup!=null){
				Destroy(buyPopup);
			}
			UserPrefs.Save ();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
		} 
		else if (sender.name.Equals ("btn_Play")) {
										
						if (UserPrefs.playerUnlockArray [UserPrefs.playerID]) {
                            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
							UserPrefs.Save ();
						} else {
							GameObject buyPopup =(GameObject) Instantiate(Resources.Load("uGUIMenus/BuyPopup"));
							// Set to true so that a completed coin purchase in the popup continues
							// straight to the next menu.
							buyPopup.GetComponent<BuyPopUpController>().IsSourcePlayBtn=true;
                    }
                } 
		else if (sender.name.Equals ("btn_Store")) {

            SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:Store");//Analytics
			// The selection menu is destroyed before the state change, and unused assets are
			// released with it.
			Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
			Resources.UnloadUnusedAssets ();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
	}

}
