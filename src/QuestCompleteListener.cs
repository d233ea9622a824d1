/*
 * Drives the quest-complete panel's buttons, choosing each action by the GameObject's own name.
 * Start pauses the game through the Manager's PauseResume, hides buttons according to
 * UserPrefs.canRecord, and starts a repeating punch on the share badge while the share gem is
 * unclaimed. OnBtnClick resumes play, restarts the episode or returns home, and in each of those
 * paths destroys the panel and unloads unused assets. The Facebook button opens the page and
 * grants a one-time gem.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestCompleteListener : MonoBehaviour
{

	private GameObject manager;


	void Start ()
	{
	
		manager = GameObject.FindWithTag ("Manager");
		// The manager is found by tag here and cached for OnBtnClick, which falls back to a name
		// lookup if it is still null.
		manager.GetComponent < PauseResume > ().pauseGame (); //pause the game

		// Hiding through the CanvasGroup leaves the object active; alpha 0 makes it invisible, and
		// interactable and blocksRaycasts off make it unclickable.
		if (name.Equals ("btn_Facebook") && UserPrefs.canRecord)
		{

			CanvasGroup canvasGroup = gameObject.GetComponent< CanvasGroup >();
			
			canvasGroup.alpha = 0;    
			canvasGroup.interactable = false;
			canvasGroup.blocksRaycasts = false;
		}
		if (name.Equals ("btn_Twitter")) {

			if(UserPrefs.canRecord)
			{
				//hide Twitter button
				
				CanvasGroup canvasGroup = gameObject.GetComponent< CanvasGroup >();
				
				canvasGroup.alpha = 0;    
				canvasGroup.interactable = false;
				canvasGroup.blocksRaycasts = false;
			}

			// While the share gem is unclaimed, the badge's alpha is set to 0 and PunchLogo starts
			// its repeating scale punch.
			if (!UserPrefs.gemAwardedOnTwitterShare)
			{
				//hide share logo
				GameObject.Find ("img_Share").GetComponent< CanvasGroup >().alpha = 0;    
				//Start punch animation
				PunchLogo ();
			}
		}

		// The Everyplay button uses the opposite check to the Facebook and Twitter buttons and is
		// hidden only when recording is unavailable.
		if (name.Equals ("btn_Everyplay") && UserPrefs.canRecord == false)
		{

			//hide Everyplay button
			
			CanvasGroup canvasGroup = gameObject.GetComponent< CanvasGroup >();
			
			canvasGroup.alpha = 0;    
			canvasGroup.interactable = false;
			canvasGroup.blocksRaycasts = false;
		}
	}

	public void OnBtnClick ()
	{
		// Sums the six challenge values and requests the ad only when the sum exceeds 1; values
		// 1,1,0,0,0,0 give 2 and show it, while a single 1 gives 1 and does not.
		if (UserPrefs.currentChallenge1 + UserPrefs.currentChallenge2 + UserPrefs.currentChallenge3 + UserPrefs.currentChallenge4 + UserPrefs.currentChallenge5 + UserPrefs.currentChallenge6 > 1) {
		
			Debug.Log ("AtLeastOneChallengeFinished");
			SingeltonBase< AdsManager >.Instance.ShowMopubAdOnLevelEnd ();
		}
		if (manager == null) {
			manager = GameObject.Find ("Manager");
		}
		// Resume, Cancel and Next share one path: resume, hide the time panel, show challenges,
		// destroy the panel, then switch to GAMEPLAY with a click sound.
		if (name.Equals ("btn_Resume") || name.Equals ("btn_Cancel") || name.Equals ("btn_Next")) {

			manager.GetComponent < PauseResume > ().resumeGame (); //resume the game

			GameObject.FindWithTag ("Hud").GetComponent < EventHandler > ().ToggleTimePanel (0);
			
			SingletonForScripts<ChallengeManager>.Instance.ShowChallenges ();
			
			manager.GetComponent < PauseResume > ().resumeGame (); //resume the game
			Destroy (GameObject.FindWithTag ("QuestComplete"));
			Resources.UnloadUnusedAssets ();

			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);

		} 
		else if (name.Equals ("btn_Restart")) {

			manager.GetComponent < PauseResume > ().resumeGame (); //resume the game

			GameObject.FindWithTag ("Hud").GetComponent < EventHandler > ().ToggleTimePanel (0);

			
			
			manager.GetComponent < PauseResume > ().resumeGame (); //resume the game
			Destroy (GameObject.FindWithTag ("QuestComplete"));
			Resources.UnloadUnusedAssets ();

			// Episodes 1, 2 and 3 all load the same scene asynchronously; any other episode loads
			// nothing, but the state still changes to GAMEPLAY below.
			switch (UserPrefs.currentEpisode)
			{
			case 1: 
				Application.LoadLevelAsync ("PoliceDog_Sim");
				break;
			case 2:
				Application.LoadLevelAsync ("PoliceDog_Sim");
				break;
			case 3:
				Application.LoadLevelAsync ("PoliceDog_Sim");
				break;
			default:
				break;
			}
			
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);

		} 
		else if (name.Equals ("btn_Home")) {

			manager.GetComponent < PauseResume > ().resumeGame (); //resume the game

			GameObject.FindWithTag ("Hud").GetComponent < EventHandler > ().ToggleTimePanel (0);
			SingeltonBase< GameManager >.Instance.ChangeState (GameManager.SoundState.NONE);
			
			manager.GetComponent < PauseResume > ().resumeGame (); //resume the game
			Destroy (GameObject.FindWithTag ("QuestComplete"));
			Resources.UnloadUnusedAssets ();

			
			// LoadLevel switches scenes synchronously, and the state is then set to MAINMENU with
			// a click sound.
			Application.LoadLevel ("MenuScene");
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		} 
		else if (name.Equals ("btn_Facebook")) {

			SingeltonBase< GameManager >.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);

			SingeltonBase< GAManager >.Instance.LogDesignEvent("MainMenu:Facebook");
			
			ShowFacebook ();
			
			// The gem is granted once: the flag is set and saved with the new total, so later
			// clicks only log the event and open the page.
			if (!UserPrefs.gemAwardedOnTwitterShare)
			{
				UserPrefs.totalGems++;
				
				
				UserPrefs.gemAwardedOnTwitterShare = true;
				UserPrefs.Save ();
				
			
				// The HUD gem label is refreshed directly from the new total.
				GameObject.FindWithTag ("lbl_GemsHUD").GetComponent < Text >().text = UserPrefs.totalGems.ToString ();
				
				//hide the "+1" beneath "SHARE"
				GameObject.Find ("img_Share").GetComponent< CanvasGroup >().alpha = 0;    
				
			}
		}
		else if (name.Equals ("btn_Twitter")) {

		}

	}

	/// <summary>
	/// Invoke reschedules this method every 3.5 seconds, so the 2-second punch on the badge keeps
	/// repeating.
	/// </summary>
	public void PunchLogo(){
		Invoke ("PunchLogo", 3.5f);
		iTween.PunchScale(GameObject.Find ("img_Share"), new Vector3(1.5f,1.5f,1.5f), 2f);
	}
    
	private void ShowFacebook ()
	{
        // The flag is set but not saved here; it is persisted only when UserPrefs.Save runs
        // elsewhere.
        UserPrefs.isFbFan = true;
		Application.OpenURL ("http://www.facebook.com/100000000000001");
	}
    
	private void ShowTwitter ()
	{
        UserPrefs.isTwitterAnnouncer = true;
		Application.OpenURL ("http://www.twitter.com/Brilaro");
	}
}
