/*
 * Fills the selection screen's name image, stat bars and description from Constants tables indexed
 * by the current playerID. It finds or creates the Referrer object for the name sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using com.brilaro.player;

public class PlayerStatsHandler : MonoBehaviour
{
	public Image playerName;
	public Image runStats;
	public Image jumpStats;
	public Text playerDescription;

	private ReferenceScript referrer;

	void Start ()
	{
		// Reuses an existing Referrer if one exists; otherwise it loads one from Resources so that
		// referrer is set before setStats runs.
		if (GameObject.FindWithTag ("Referrer") == null) {
			GameObject rescript=(GameObject)Instantiate(Resources.Load("Referrer"));
			referrer=rescript.GetComponent<ReferenceScript>();

		} else {
			referrer= GameObject.FindWithTag ("Referrer").GetComponent<ReferenceScript>();
		}

		setStats ();
	}
	
	public void setStats()
	{	
		playerName.sprite = referrer.GetSprite(Constants.PLAYER_NAME[UserPrefs.playerID]);
		// fillAmount is clamped by Unity to the 0 to 1 range.
		runStats.fillAmount = Constants.speed[UserPrefs.playerID];
		jumpStats.fillAmount = Constants.speed[UserPrefs.playerID];
		playerDescription.text = Constants.PLAYER_DESCRIPTION [UserPrefs.playerID];
	}
}
