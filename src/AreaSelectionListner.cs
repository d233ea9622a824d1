/*
 * Drives the area-selection menu. Start fills the tagged coin and gem labels from the saved
 * totals. BtnOnClick branches on the exact, case-sensitive name of the clicked button's own
 * GameObject: "Indoor" and "Lawn" set episode 1 and "Outdoor" sets episode 2, and each of these
 * saves, logs an analytics event, plays the click sound and moves to the next menu. "Back" saves
 * and returns to the previous menu, and "btn_Store" switches the game state to the store.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AreaSelectionListner : MonoBehaviour {

	GameObject manager;
	// Use this for initialization
	void Start () {
        // Both labels must exist with these exact tags; FindGameObjectWithTag returns null
        // otherwise and the GetComponent call throws.
        GameObject.FindGameObjectWithTag("lbl_CoinsAreaSelection").GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
        GameObject.FindGameObjectWithTag("lbl_GemsAreaSelection").GetComponent<Text>().text = UserPrefs.totalGems.ToString();

        manager = GameObject.FindWithTag("Manager");
	}
	
	public void BtnOnClick () {
        if (this.gameObject.name.Equals("Indoor")) {
            UserPrefs.currentEpisode = 1;
            UserPrefs.Save();
            SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:Play");
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        } else if (this.gameObject.name.Equals("Outdoor")) {
            UserPrefs.currentEpisode = 2;
            UserPrefs.Save();
            SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:Play");
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        } else if (this.gameObject.name.Equals("btn_Store")) {
            GameObject.Destroy(GameObject.FindWithTag("AreaSelection"));
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        } else if (this.gameObject.name.Equals("Lawn")) {
            UserPrefs.currentEpisode = 1;
            UserPrefs.Save();
            SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:Play");
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        } else if (this.gameObject.name.Equals("Back")) {
            UserPrefs.Save();
            SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:Back");
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
        }
        // Runs after every branch, and also when the name matches none of them, so any button
        // using this handler closes the area-selection menu.
        GameObject.Destroy(GameObject.FindWithTag("AreaSelection"));
	}
}
