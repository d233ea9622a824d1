/*
 * Drives the player selection scene. Start loads saved prefs, attaches the canvas to the main
 * camera and collects one model per player from MenuPlayers. Each selection then stores the new
 * playerID and refreshes the visible model, the stats and the buy panel.
 */
using UnityEngine;
using com.brilaro.player;
public class PlayerChoiceHandler : MonoBehaviour
{
	GameObject playerContainer;
	GameObject[] Dogs;
	PlayerBuyController buyController;
	PlayerStatsHandler statsController;
	
	void Start ()
    {
		UserPrefs.Load ();
        GetComponent<Canvas>().renderMode=RenderMode.ScreenSpaceCamera;
        GetComponent<Canvas>().worldCamera=Camera.main;
		Dogs = new GameObject[UserPrefs.playerUnlockArray.Length];
		playerContainer = GameObject.Find ("MenuPlayers");
		
		// Takes the first N children of MenuPlayers, where N is the unlock array length, so child
		// order must match player IDs.
		for (int i = 0; i < UserPrefs.playerUnlockArray.Length; i++) {
				Dogs [i] = playerContainer.transform.GetChild (i).gameObject;
		}
		setPlayerOnScreen ();
		buyController = GetComponent<PlayerBuyController> ();
		statsController = GetComponent<PlayerStatsHandler> ();
	}
	
	/// <summary>
	/// Relies on Start having run, because buyController and statsController are only assigned
	/// there.
	/// </summary>
	public void onBtnClick(int dogNum)
	{
		UserPrefs.playerID = dogNum;
		buyController.setBuyPanel ();
		setPlayerOnScreen ();
		statsController.setStats ();
		buyController.setBuyPanel ();
	}

	public void setPlayerOnScreen()
	{
		for(int i=0; i<UserPrefs.playerUnlockArray.Length; i++)
		{
			// Exactly one model stays active: the one whose index equals playerID.
			if(i == UserPrefs.playerID)
			{
				Dogs[i].SetActive(true);
			}
			else
			{
				Dogs[i].SetActive(false);
			}
		}
	}
}
