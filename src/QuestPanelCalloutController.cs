/*
 * Sets up and answers the quest panel. On the panel object, Start shows either a failure message
 * that destroys the panel after 5 seconds, or a start prompt with Yes and No. The prompt text
 * comes from the current challenge of the area. The same script sits on the Yes and No buttons,
 * where DialogueCallback handles the click and always removes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using com.brilaro.core;
using com.brilaro.player;
using com.brilaro.analytics;

public class QuestPanelCalloutController : MonoBehaviour
{

	bool isInvoked;
	private const string challengeStartCounter = "uGUIMenus/ChallengeStartCounter";
    void Start()
    {
		// On the button objects Start does nothing, since those copies only serve
		// DialogueCallback.
		if (gameObject.name.Equals ("btn_No") || gameObject.name.Equals("btn_Yes"))
			return;
		Transform child = gameObject.transform.GetChild (0);
		CanvasGroup noBtn = child.FindChild ("btn_No").gameObject.GetComponent<CanvasGroup> ();
		CanvasGroup yesBtn = child.FindChild ("btn_Yes").gameObject.GetComponent<CanvasGroup> ();
		// A false questSuccessful means this panel reports a failure. The flag is reset to true at
		// once, so the next panel opens as a start prompt unless the timer fails again.
		if (!Variables.questSuccessful) {
			Variables.questSuccessful = true;
			noBtn.alpha = 0;
			noBtn.interactable = false;
			noBtn.blocksRaycasts = false;
			yesBtn.alpha = 0;
			yesBtn.interactable = false;
			yesBtn.blocksRaycasts = false;
			// The description depends on isThiefEscaped, which is then cleared so a later timeout
			// is not reported as an escape.
			if (Variables.isThiefEscaped) {
					child.FindChild ("lbl_QuestHeading").gameObject.GetComponent<Text> ().text = "CHALLENGE FAILED!";
					child.FindChild ("lbl_QuestDescription").gameObject.GetComponent<Text> ().text = "Criminal escaped. Try to catch him again.";
			} else {
					child.FindChild ("lbl_QuestHeading").gameObject.GetComponent<Text> ().text = "CHALLENGE FAILED!";
					child.FindChild ("lbl_QuestDescription").gameObject.GetComponent<Text> ().text = "Time Over. Better luck next time";
			}

			SingeltonBase<SoundManager>.Instance.playOtherSound(2);
			Variables.isThiefEscaped = false;
			if (GameObject.FindWithTag ("Quest"))
				Destroy (GameObject.FindWithTag ("Quest"));

			Invoke ("DestroyPanel", 5f);
		} else {
			int area=Variables.areaID;
			// Indexed by areaID, so the area must be 0 to 10. Example: area 6 reads
			// currentChallenge7 as the row into CHALLENGE_DESCRIPTION[6].
			int[] currentChallenges={UserPrefs.currentChallenge1,UserPrefs.currentChallenge2, UserPrefs.currentChallenge3, UserPrefs.currentChallenge4, UserPrefs.currentChallenge5,UserPrefs.currentChallenge6,UserPrefs.currentChallenge7,UserPrefs.currentChallenge8,UserPrefs.currentChallenge9,UserPrefs.currentChallenge10,UserPrefs.currentChallenge11};
			noBtn.alpha = 1;
			noBtn.interactable = true;
			noBtn.blocksRaycasts = true;
			yesBtn.alpha = 1;
			yesBtn.interactable = true;
			yesBtn.blocksRaycasts = true;
			child.FindChild ("lbl_QuestHeading").gameObject.GetComponent<Text> ().text = "START THE CHALLENGE?";
			// This label is found by tag across the scene, not under the panel's child like the
			// heading.
			GameObject.FindWithTag("lbl_QuestDescription").GetComponent<Text>().text=Constants.CHALLENGE_DESCRIPTION[area][currentChallenges[area]];
		}
    }


	public void showCallout()
	{
		// Waits 3 seconds, then show activates the panel's Camera child.
		Invoke ("show", 3f);
	}

	void show()
	{
		isInvoked = true;
		gameObject.transform.FindChild("Camera").gameObject.SetActive (true);
	}
	
	public void DialogueCallback()
	{
		// The counter check stops a second click from pausing again or spawning a second start
		// counter.
		if(name.Equals("btn_Yes") && GameObject.FindWithTag("ChallengeStartCounter")==null)
        {
			GameObject.FindWithTag ("Manager").GetComponent<PauseResume> ().pauseGame ();
			SingletonForScripts<ChallengeManager>.Instance.HideChallenges ();
			Instantiate(Resources.Load(challengeStartCounter));
			SingeltonBase<AdsManager>.Instance.RequestForMopubAd();
		}		
		DestroyPanel ();
	}

	/// <summary>
	/// Found by tag and null-checked, so a late Invoke after the panel is already gone does
	/// nothing.
	/// </summary>
	void DestroyPanel()
	{
		GameObject panel = GameObject.FindWithTag ("QuestPickPanel");
		if (panel != null) {
			Destroy(panel);
			Resources.UnloadUnusedAssets();
		}

	}
}
