/*
 * Drives the in-game HUD and challenge flow: it shows and hides panels and buttons through
 * CanvasGroup alpha, fades them with coroutines that step once per physics update, and forwards
 * button presses to the player's PlayerController. A challenge starts with setChallengeTimer,
 * which ticks decrementTimer once a second, and ends through StopTimerOnSuccess,
 * StopTimerOnFailure or the timer reaching zero. Each ending cancels every pending Invoke on this
 * component and then reschedules the repeating radar tutorial. Rewards and timer lengths come from
 * Constants tables indexed by Variables.currentChallengeArea and Variables.selectedChallengeID,
 * and rewards are added to UserPrefs.
 */
using UnityEngine;
using System.Collections;
using P31RestKit;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class EventHandler : MonoBehaviour {
	
	private GameObject player;
	public CanvasGroup triggerButtonPanel;
	public Image triggerButton;

	private int challengeTimer;
	private int challengeTimerTotal;
	private float attackTimeStamp;
	private float attackInterval;
	private bool isRepeatAttack;

	public CanvasGroup playerEnergyPanel;
	public Image playerEnergyBar;
	private float updatedPlayerEnergy;
	private float playerEnergyDisplayDuration;
	private float playerRunTimeStamp;

	public CanvasGroup tutorialChallengePanel;
	public Text tutorialDescription;
	public Text coinText;

	public CanvasGroup attackButton;

	public CanvasGroup timePanel;
	public Text timeText;

	public GUITexture joystickBG;
	public GUITexture joystickCursor;

	public CanvasGroup radarTutorialPanel;
	public CanvasGroup attackTutorialPanel;

	public GameObject radar;

	private ReferenceScript spriteReferences;

	/// <summary>
	/// Counts timer-run-out failures in this instance; every second one shows an end-of-level ad.
	/// </summary>
	private int adsStatus=0;

	/// <summary>
	/// Runs once per scene load; the radar tutorial is hidden and scheduled (first after 2 s, then
	/// every 40 s) only while UserPrefs.isRadarAppearingFirstTime is false and no tutorial is on,
	/// and ShowRadarTutorial sets that flag to true.
	/// </summary>
	void Start () {

		player = GameObject.FindWithTag ("Player");

		// Reuses an object tagged Referrer or instantiates one from Resources, so SetBtnImage
		// always has a ReferenceScript to fetch sprites from.
		if (GameObject.FindWithTag ("Referrer") == null) {

			GameObject refPrefab = (GameObject) Instantiate(Resources.Load("Referrer"));
			spriteReferences = refPrefab.GetComponent<ReferenceScript>();

		}
		else{
			spriteReferences = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		}

		attackInterval = 1.15f;
		attackTimeStamp = Time.time;

		/* Create 1st Tutorial panel for radar */
		if (!UserPrefs.isRadarAppearingFirstTime && !Variables.isTutorialOn) {

			// Hide
			HideRadarTutorial ();

			// Delay by invokeTime
			float invokeTime = 2f;
			// Repeat rate
			float repeatRate = 40f;

			// Schedule the method
			InvokeRepeating("ShowRadarTutorial", invokeTime, repeatRate);
		}
		UpdateLabels ();
	}
	
	#region Setters and Getters
	
	/// <summary>
	/// Alpha alone would leave a hidden button clickable, so interactable and blocksRaycasts are
	/// switched together with it here and in HideAttackButton.
	/// </summary>
	public void ShowAttackButton(){		
		attackButton.alpha = 1;
		attackButton.interactable = true;
		attackButton.blocksRaycasts = true;
	}

	public void HideAttackButton(){		
		attackButton.alpha = 0;
		attackButton.interactable = false;
		attackButton.blocksRaycasts = false;
	}

	/// <summary>
	/// The joystick is shown with a gray tint and hidden with a fully transparent color rather than
	/// being disabled.
	/// </summary>
	public void ShowJoystick(){		
		joystickBG.color = Color.gray;
		joystickCursor.color = Color.gray;
	}

	public void HideJoystick(){		
		joystickBG.color = Color.clear;
		joystickCursor.color = Color.clear;
	}
	
	public void ToggleTimePanel(float alpha){		
		timePanel.alpha = alpha;
	}

	public void SetTimeText(string text){		
		timeText.text = text;
	}

	public void ToggleRadar(bool toggle){		
		radar.SetActive(toggle);
	}

	/// <summary>
	/// The Variables flag mirrors the panel's visibility for other scripts to read.
	/// </summary>
	public void ShowPlayerEnergyBar(){
		Variables.isPlayerEnergyBarShowing = true;
		playerEnergyPanel.alpha = 1;
	}

	public void HidePlayerEnergyBar(){
		Variables.isPlayerEnergyBarShowing = false;
		playerEnergyPanel.alpha = 0;
	}

	/// <summary>
	/// Both values are cast before dividing so the fill is a fraction, e.g. 30 of 120 gives 0.25;
	/// any result at or below zero ends the challenge as a failure.
	/// </summary>
	public void SetPlayerEnergy(int currentEnergy, int totalEnergy){

		updatedPlayerEnergy = (float)currentEnergy/(float)totalEnergy;
		playerEnergyBar.fillAmount = updatedPlayerEnergy;

		if(updatedPlayerEnergy<=0){
			StopTimerOnFailure();
		}
	}

	public void SetPlayerRunTimeStamp(){
		playerRunTimeStamp = Time.time;
	}

	public void ShowTutorialPanel(){
		tutorialChallengePanel.alpha = 1;
	}

	public void HideTutorialPanel(){
		tutorialChallengePanel.alpha = 0;
	}

	/// <summary>
	/// Fades the tutorial panel out, swaps its text and fades it back in, each half taking about
	/// 0.25 s.
	/// </summary>
	public void SetNewTutorialDescription(int tutorialID) {
		float toAlpha=0;
		float fromAlpha=1;
		float waitTime=0.25f;

		StartCoroutine (BlinkTutorialPanel (fromAlpha, toAlpha, waitTime, tutorialID));
	}

	IEnumerator BlinkTutorialPanel(float startAlpha, float endAlpha, float duration, int tutorialID)
	{
		// speed is 1 / duration, so t reaches 1 after duration seconds of accumulated frame time,
		// e.g. 0.25 s gives speed 4.
		float speed = 1.0f / duration;
		// When Variables.selectedTutorialID is 0 the fade-out is skipped and the panel only fades
		// in with the new text.
		if(!Variables.selectedTutorialID.Equals(0)){
			for (float t = 0f; t < 1; t += Time.deltaTime*speed) {
				tutorialChallengePanel.alpha = Mathf.Lerp (startAlpha, endAlpha, t);
				yield return new WaitForFixedUpdate();
			}
		}

		// tutorialID must be a valid index into Constants.TUTORIAL_DESCRIPTION.
		tutorialDescription.text = Constants.TUTORIAL_DESCRIPTION[tutorialID];

		for (float t = 0f; t < 1; t += Time.deltaTime*speed) {
			tutorialChallengePanel.alpha = Mathf.Lerp (endAlpha, startAlpha, t);
			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Runs four out-and-in cycles of about 0.25 s each way, roughly 2 s in all, ending close to
	/// full opacity.
	/// </summary>
	public void BlinkAttackButton() {

		float toAlpha=0f;
		float fromAlpha=1f;
		float waitTime=0.25f;

		StartCoroutine (FadeAttackButton (fromAlpha, toAlpha, waitTime));
	}

	IEnumerator FadeAttackButton(float startAlpha, float endAlpha, float duration)
	{
		float speed = 1.0f / duration;

		for(int i=0;i<4;i++){
			for (float t = 0f; t < 1; t += Time.deltaTime*speed) {
				attackButton.alpha = Mathf.Lerp (startAlpha, endAlpha, t);
				yield return new WaitForFixedUpdate();
			}

			for (float t = 0f; t < 1; t += Time.deltaTime*speed) {
				attackButton.alpha = Mathf.Lerp (endAlpha, startAlpha, t);
				yield return new WaitForFixedUpdate();
			}
		}
	}

	/// <summary>
	/// These two are public coroutines: callers must pass them to StartCoroutine, since calling the
	/// method alone runs none of its body.
	/// </summary>
	public IEnumerator ShowAttackCallout() {

		float toAlpha=0f;
		float fromAlpha=1f;
		float waitTime=0.25f;

		float speed = 1.0f / waitTime;

		for (float t = 0f; t < 1; t += Time.deltaTime*speed) {
			attackTutorialPanel.alpha = Mathf.Lerp (toAlpha, fromAlpha, t);
			yield return new WaitForFixedUpdate();
		}
	}

	public IEnumerator HideAttackCallout() {
		
		float toAlpha=0f;
		float fromAlpha=1f;
		float waitTime=0.25f;
		
		float speed = 1.0f / waitTime;
		
		for (float t = 0f; t < 1; t += Time.deltaTime*speed) {
			attackTutorialPanel.alpha = Mathf.Lerp (fromAlpha, toAlpha, t);
			yield return new WaitForFixedUpdate();
		}

		// The loop stops just before t reaches 1, so alpha is forced to exactly 0 here.
		attackTutorialPanel.alpha = 0f;
	}

	public void BlinkJoystick() {	
		
		float toAlpha=0;
		float fromAlpha=1;
		float waitTime=0.25f;
		
		StartCoroutine (FadeJoystick (fromAlpha, toAlpha, waitTime));
	}
	
	/// <summary>
	/// Each step copies the current colors and changes only their alpha, so the gray tint set by
	/// ShowJoystick is kept.
	/// </summary>
	IEnumerator FadeJoystick(float startAlpha, float endAlpha, float duration)
	{
		float speed = 1.0f / duration;
		
		for(int i=0;i<4;i++){
			for (float t = 0f; t < 1; t += Time.deltaTime*speed) {
				Color joystickBGColor = joystickBG.color;
				Color joystickCursorColor = joystickCursor.color;
				joystickBGColor.a = Mathf.Lerp (startAlpha, endAlpha, t);
				joystickCursorColor.a = Mathf.Lerp (startAlpha, endAlpha, t);
				joystickBG.color = joystickBGColor;
				joystickCursor.color = joystickCursorColor;
				yield return new WaitForFixedUpdate();
			}
			
			for (float t = 0f; t < 1; t += Time.deltaTime*speed) {
				Color joystickBGColor = joystickBG.color;
				Color joystickCursorColor = joystickCursor.color;
				joystickBGColor.a = Mathf.Lerp (endAlpha, startAlpha, t);
				joystickCursorColor.a = Mathf.Lerp (endAlpha, startAlpha, t);
				joystickBG.color = joystickBGColor;
				joystickCursor.color = joystickCursorColor;
				yield return new WaitForFixedUpdate();
			}
		}
	}

	/// <summary>
	/// Passes 0 then 1 as start and end alpha, so the panel fades in; setting
	/// isRadarAppearingFirstTime keeps Start from scheduling this again.
	/// </summary>
	public void ShowRadarTutorial() {

		float toAlpha = 0;
		float fromAlpha = 1;
		float waitTime = 0.25f;
		UserPrefs.isRadarAppearingFirstTime = true;

		StartCoroutine (BlinkRadarTutorial (toAlpha, fromAlpha, waitTime));
	}

	private void HideRadarTutorial(){		
		radarTutorialPanel.alpha = 0;
	}

	/// <summary>
	/// Fades in, holds for 5 s, fades out and hides; at every step an active challenge hides the
	/// panel instead of fading it.
	/// </summary>
	IEnumerator BlinkRadarTutorial(float startAlpha, float endAlpha, float duration)
	{
		float speed = 1.0f / duration;

		for (float t = 0f; t < 1; t += Time.deltaTime*speed) {
			if(Variables.isChallengeOn){
				HideRadarTutorial();
			}
			else{	
				radarTutorialPanel.alpha = Mathf.Lerp (startAlpha, endAlpha, t);
			}
			yield return new WaitForFixedUpdate();
		}

		// Full opacity, because the fade loop ends just short of t = 1; hidden while a challenge is on.
		radarTutorialPanel.alpha = Variables.isChallengeOn ? 0 : 1;

		yield return new WaitForSeconds(5);

		for (float t = 0f; t < 1; t += Time.deltaTime*speed) {
			if(Variables.isChallengeOn){
				HideRadarTutorial();
			}
			else{
				radarTutorialPanel.alpha = Mathf.Lerp (endAlpha, startAlpha, t);
			}
			yield return new WaitForFixedUpdate();
		}
		HideRadarTutorial();
	}

	#endregion

	/// <summary>
	/// Called again after rewards are added so the coin label stays in step with
	/// UserPrefs.totalCoins.
	/// </summary>
	public void UpdateLabels() {
		
		coinText.text = UserPrefs.totalCoins.ToString();
		
	}
	
	/// <summary>
	/// Marks the quest failed, and CancelInvoke stops every Invoke on this component, including the
	/// decrementTimer tick and any radar tutorial schedule, before the tutorial is rescheduled for
	/// 10 s later and every 40 s after; it then hides the timer, logs the event and opens the quest
	/// pick panel.
	/// </summary>
	public void StopTimerOnFailure() {
		Variables.questSuccessful = false;
		CancelInvoke ();

		// Delay by invokeTime
		float invokeTime = 10f;
		// Repeat rate
		float repeatRate = 40f;
		
		// Schedule the method
		InvokeRepeating("ShowRadarTutorial", invokeTime, repeatRate);
		
		ToggleTimePanel (0.0f);

		SingeltonBase<GAManager>.Instance.LogDesignEvent ("GamePlay::LevelFailed");
		
		Instantiate (Resources.Load ("uGUIMenus/QuestPickPanel"));
	}

	/// <summary>
	/// Uses the same cancellation and rescheduling as StopTimerOnFailure; the rewards appear 0.5 s
	/// later through LoadQuestComplete.
	/// </summary>
	public void StopTimerOnSuccess() {
		
		Variables.questSuccessful = true;
		CancelInvoke ();

		// Delay by invokeTime
		float invokeTime = 10f;
		// Repeat rate
		float repeatRate = 40f;
		
		// Schedule the method
		InvokeRepeating("ShowRadarTutorial", invokeTime, repeatRate);

		ToggleTimePanel (0.0f);

		Invoke ("LoadQuestComplete",.5f);

	}
	
	/// <summary>
	/// Reads score, coins and gems from the Constants tables, writes coins and gems into the
	/// "coins" and "gems" children of the prefab's first child, adds all three to UserPrefs, saves,
	/// and refreshes the coin label.
	/// </summary>
	private void LoadQuestComplete(){
		
		GameObject go = (GameObject) Instantiate (Resources.Load ("uGUIMenus/QuestComplete"));
		Transform panel = go.transform.GetChild (0);
		
		int score = Constants.CHALLENGE_SCORES [Variables.currentChallengeArea] [Variables.selectedChallengeID];
		int coins = Constants.CHALLENGE_COINS [Variables.currentChallengeArea] [Variables.selectedChallengeID];
		int gems = Constants.CHALLENGE_GEMS [Variables.currentChallengeArea] [Variables.selectedChallengeID];
		
		Transform coinTransform = panel.FindChild ("coins");
		Transform gemTransform = panel.FindChild ("gems");
		
		coinTransform.GetChild (0).gameObject.GetComponent<Text> ().text = coins.ToString ();
		gemTransform.GetChild (0).gameObject.GetComponent<Text> ().text = gems.ToString ();
		
		UserPrefs.totalScore += score;
		UserPrefs.totalCoins += coins;
		UserPrefs.totalGems += gems;
		
		UserPrefs.Save();
		
		UpdateLabels ();
	}	

	/// <summary>
	/// Cancels only the radar tutorial so it cannot appear mid-challenge, then ticks decrementTimer
	/// every second starting at once, so a 60 s timer shows 0:59 on its first tick.
	/// </summary>
	public void setChallengeTimer(){
		
		CancelInvoke ("ShowRadarTutorial");
		challengeTimer = Constants.CHALLENGE_TIMER [Variables.currentChallengeArea] [Variables.selectedChallengeID];
		challengeTimerTotal = challengeTimer;
		ToggleTimePanel (1.0f);
		InvokeRepeating("decrementTimer", 0f, 1f);	
	}
	
	/// <summary>
	/// The repeating tick: while paused it is still called but skips the decrement; at zero it
	/// stops all invokes, itself included, shows the challenge list, reschedules the radar
	/// tutorial, marks failure, hides the timer and guide arrow, and opens the quest pick panel.
	/// </summary>
	private void decrementTimer(){
		
		if (challengeTimer <= 0) {
			CancelInvoke();
			
			SingletonForScripts<ChallengeManager>.Instance.ShowChallenges();
			// Delay by invokeTime
			float invokeTime = 10f;
			// Repeat rate
			float repeatRate = 40f;
			
			// Schedule the method
			InvokeRepeating ("ShowRadarTutorial", invokeTime, repeatRate);

			Variables.questSuccessful = false;
			ToggleTimePanel (0.0f);
			// Hide the arrow
			GameObject.FindGameObjectWithTag("AlignedArrow").transform.GetChild(0).GetComponent<ArrowDirectionController>().HideArrow();
			Instantiate (Resources.Load ("uGUIMenus/QuestPickPanel"));

			SingeltonBase<GAManager>.Instance.LogDesignEvent ("GamePlay::LevelFail");
			// A count of 1 gives no ad, 2 gives one, 3 none, 4 one, and so on.
			adsStatus++;
			if(  (adsStatus % 2 == 0) && (adsStatus != 0) ){
				SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
			}
		}
		else if (!Variables.isPaused) {
			
			challengeTimer--;
			UpdateTimerText();
		}
	}

	
	
	/// <summary>
	/// The sprites are picked before the panel appears, so the button matches the current area.
	/// </summary>
	public void ShowTriggerButton(){
		
		SetBtnImage();			
		triggerButtonPanel.alpha = 1;
		triggerButtonPanel.interactable = true;
		triggerButtonPanel.blocksRaycasts = true;
	}
	
	public void HideTriggerButton(){		
		
		triggerButtonPanel.alpha = 0;
		triggerButtonPanel.interactable = false;
		triggerButtonPanel.blocksRaycasts = false;
	}
	
	/// <summary>
	/// A jump coroutine starts only while Variables.isPlayerJump is false.
	/// </summary>
	public void OnJumpClick(){
		if(!Variables.isPlayerJump){
			StartCoroutine(player.GetComponent<PlayerController>().Jump());
		}
	}

	/// <summary>
	/// The area flags are checked in the order bag, drop, bomb; only the first true one acts, and
	/// nothing happens if all are false.
	/// </summary>
	public void OnTriggerPress(){
		
		if(Variables.isBagArea){
			player.GetComponent<PlayerController>().Grab();
		}
		else if(Variables.isBagDropArea){
			player.GetComponent<PlayerController>().DropBag();
		}
		else if(Variables.isBombArea){
			player.GetComponent<PlayerController>().DefuseBomb();
		}
	}

	public void OnAttackDown(){
		isRepeatAttack = true;
	}
	
	public void OnAttackUp(){
		isRepeatAttack = false;
	}
	
	public void OnAttackClick(){
		
		player.GetComponent <PlayerController> ().MeleeAttack ();
	}
	
	/// <summary>
	/// Reloads the scene by name, which resets everything in it, adsStatus included.
	/// </summary>
	public void OnResetClick(){
		Application.LoadLevel("PoliceDog_Sim");
	}	
	
	/// <summary>
	/// Switches the GameManager to the pause menu with a click sound and asks AdsManager to show an
	/// ad.
	/// </summary>
	public void OnPauseClick(){

		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
		SingeltonBase<AdsManager>.Instance.DisplayAd();

	}

	private void ShowAd() {
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
	}

	/// <summary>
	/// Formats seconds as minutes:seconds with the seconds padded to two digits, e.g. 125 becomes
	/// "2:05" and 600 becomes "10:00".
	/// </summary>
	private void UpdateTimerText(){
		int seconds = challengeTimer;
		
		int mins = seconds/60;
		int secs = seconds % 60;
		string timerMinString = mins.ToString ();
		string timerSecString = secs.ToString ();
		if (secs < 10) {
			timerSecString = "0" +secs.ToString();
		}				
		string timerString = timerMinString + ":" + timerSecString; 
		
		SetTimeText(timerString);
	}

	//set the trigger bag button state based on area
	private void SetBtnImage(){
		
		string upImgName = string.Empty;
		string pressedImgName = string.Empty; 
		
		// The flags are checked in the same order as in OnTriggerPress, and the bag and drop areas
		// share the bag sprites.
		if(Variables.isBagArea){
			upImgName = "bag-up";
			pressedImgName = "bag-press"; 
		}
		else if(Variables.isBagDropArea){
			upImgName = "bag-up";
			pressedImgName = "bag-press"; 
		}
		else if(Variables.isBombArea){
			upImgName = "bomb-up";
			pressedImgName = "bomb-press"; 
		}
		

		Sprite upImgButton = spriteReferences.GetSprite(upImgName);
		Sprite pressImgButton = spriteReferences.GetSprite(pressedImgName);
		
		triggerButton.GetComponent<Image>().sprite = upImgButton;

		// Only the pressed sprite is set in the new SpriteState, so its other transition sprites
		// stay unset.
		SpriteState spriteState;
		spriteState = new SpriteState();
		spriteState.pressedSprite = pressImgButton;
		triggerButton.GetComponent<Button>().spriteState = spriteState;
	}

	/// <summary>
	/// Stops all Invoke schedules, the timer and radar tutorial included; CancelInvoke does not
	/// stop running coroutines.
	/// </summary>
	public void StopEverything(){
		CancelInvoke ();
	}
}
