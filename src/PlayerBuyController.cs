/*
 * Keeps the player selection menu in step with saved unlock state and coins. It shows each dog
 * button's first child only for locked players, shows the price panel only while the selected
 * player is locked, and shows the coin total. The buy popup calls the same three refresh methods
 * after a purchase.
 */
using UnityEngine;
using com.brilaro.player;
using UnityEngine.UI;
using com.brilaro.core;

public class PlayerBuyController : MonoBehaviour {

	public GameObject[] dogButtons;
	public GameObject buyPanel;
	public Text playerPrice;
	public Text totalCoins;
	// Use this for initialization
	void Start () {
		setButtonsStatus ();

        setBuyPanel ();
        
        setTotalCoins ();
	}

	public void onBtnClick()
	{
		// False here, so a purchase made from this popup stays on the selection menu instead of
		// advancing.
		GameObject buyPopup =(GameObject) Instantiate(Resources.Load("uGUIMenus/BuyPopup"));
		buyPopup.GetComponent<BuyPopUpController>().IsSourcePlayBtn=false;
	}


	public void setButtonsStatus()
	{
		// dogButtons must hold at least as many entries as playerUnlockArray, in the same order as
		// player IDs.
		for(int i=0; i<UserPrefs.playerUnlockArray.Length; i++)
		{
			if(UserPrefs.playerUnlockArray[i])
			{
					dogButtons[i].transform.GetChild(0).gameObject.SetActive(false);
			}
			else
			{
					dogButtons[i].transform.GetChild(0).gameObject.SetActive(true);
			}
		}
	}
	
	
	public void setBuyPanel()
	{
		if(UserPrefs.playerUnlockArray[UserPrefs.playerID])
		{
			buyPanel.SetActive(false);
		}
		else
		{
			buyPanel.SetActive(true);
			playerPrice.text = Constants.PLAYER_PRICES[UserPrefs.playerID].ToString();

		}
	}
	
	public void setTotalCoins()
	{
		totalCoins.text = UserPrefs.totalCoins.ToString();
	}
}
