/*
 * Runs the countdown for a timed challenge. setChallengeTimer reads the limit for the current area
 * and challenge and ticks decrementTimer once per second. Each tick shows the remaining time as
 * minutes:seconds on the HUD. At zero the quest is marked failed, the challenge list returns, the
 * quest pick panel opens, and every second failure shows an ad. StopTimerOnSuccess ends the
 * countdown and has the HUD load the completion screen.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;
using System;
using com.brilaro.analytics;
using com.brilaro.core;

public class RaceManager : MonoBehaviour 
{
	GameObject player;
	float raceTimeStamp;
	int raceTimer;
	int raceTimerTotal;
	Text timeText;
	GameObject manager;
	bool  snapshotTaken;
	ReferenceScript spriteReferences;
	int adsStatus;	

	void  Start ()
	{	
		SingeltonBase<SoundManager>.Instance.setGameLevelSounds(GameManager.SoundState.GAMEPLAYSOUND);
		player = GameObject.FindWithTag("Player");

		if (GameObject.FindWithTag ("Referrer") == null) {
			GameObject referrer = (GameObject)Instantiate (Resources.Load ("Referrer"));
			spriteReferences = referrer.GetComponent<ReferenceScript> ();
		} else {
			spriteReferences = GameObject.FindWithTag ("Referrer").GetComponent<ReferenceScript> ();
		}
	

		// Start must run before a timer expires, since the failure path uses this Manager object.
		manager = GameObject.FindWithTag("Manager");
	}

	void  Update ()
	{
		
	}
	
	
	
	public void  setChallengeTimer ()
	{
		GameObject.FindWithTag ("btn_Hint").GetComponent<HintBtnScript> ().ShowPanel ();	
		raceTimeStamp = Time.time;
		raceTimer = Constants.CHALLENGE_TIMER [Variables.currentChallengeArea][Variables.selectedChallengeID];
		raceTimerTotal = raceTimer;
		// The first tick runs immediately. Example: a limit of 60 is decremented and shows "0:59"
		// right away.
		InvokeRepeating("decrementTimer", 0.0f, 1.0f);
	}

	void  decrementTimer ()
	{
		// Ticks keep arriving while paused; the time only drops when Variables.isPaused is false.
		if (raceTimer <= 0) 
        {
			snapshotTaken=false;
			// CancelInvoke without a name stops every pending Invoke on this component, not just
			// the repeating tick.
			CancelInvoke();
			//quest failed
			SingletonForScripts<ChallengeManager>.Instance.ShowChallenges();
			Variables.questSuccessful=false;
			manager.GetComponent<ArrowController>().HideArrow();
			Instantiate(Resources.Load("uGUIMenus/QuestPickPanel"));
			GameObject.FindWithTag("bg_Time").GetComponent<CanvasGroup>().alpha=0;
			// adsStatus lives on this component and counts failures, so ads show on the 2nd, 4th
			// and later failures.
			adsStatus++;
			if(adsStatus%2 == 0 && adsStatus!=0)
            {
                SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
			}
		} 
        else if (!Variables.isPaused) 
        {
			raceTimer--;
			UpdateTimerText();
		}
	}



    public void StopTimerOnSuccess()
    {
		Variables.questSuccessful = true;
        CancelInvoke();
		GameObject.FindWithTag ("bg_Time").GetComponent<CanvasGroup> ().alpha = 0;
		GameObject.FindWithTag ("btn_Hint").GetComponent<HintBtnScript> ().HidePanel ();
        // The HUD's EventHandler runs LoadQuestComplete after 2 seconds.
        GameObject.FindWithTag("Hud").GetComponent<EventHandler>().Invoke("LoadQuestComplete", 2);
    } 
	
	void UpdateTimerText()
	{
		int totalSeconds = raceTimer;
		int mins = totalSeconds / 60;
		int seconds = (totalSeconds % 60);
		string totalminutesString = mins.ToString ();
		string totalsecondsString = seconds.ToString ();
		// Pads seconds to two digits. Example: 125 seconds gives mins 2 and seconds 5, shown as
		// "2:05".
		if (seconds < 10) {
			totalsecondsString = "0" + seconds.ToString ();
		}
		String realTime = totalminutesString + ":" + totalsecondsString;
		GameObject.FindWithTag("lbl_TimeHUD").GetComponent<Text>().text=realTime;
	}
}
