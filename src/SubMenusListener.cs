using UnityEngine;

/// <summary>
/// Handles the buttons of the main menu and of the popups by the button's name. Each plays the
/// click sound, through its state change where it makes one.
/// </summary>
public class SubMenusListener {

	public void myOnClick (GameObject obj) {
		if (obj.name.Equals ("btn_Play")) {
			// SwitchNextMenu plays the click itself.
			SingeltonBase<MenuManager>.Instance.SwitchNextMenu ();
		} else if (obj.name.Equals ("btn_Store")) {
			// The main menu goes first, as the selection menu's store button does with its own.
			GameObject.Destroy (GameObject.FindWithTag ("MainMenu"));
			Resources.UnloadUnusedAssets ();
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		} else if (obj.name.Equals ("btn_Sound")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			UserPrefs.isSound = !UserPrefs.isSound;
			UserPrefs.Save ();
			if (UserPrefs.isSound) {
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.UNMUTESOUND);
			} else {
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.MUTESOUND);
			}
		} else if (obj.name.Equals ("btn_Music")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			UserPrefs.isMusic = !UserPrefs.isMusic;
			UserPrefs.Save ();
			if (UserPrefs.isMusic) {
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.UNMUTEMUSIC);
			} else {
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.MUTEMUSIC);
			}
		} else if (obj.name.Equals ("btn_Leaderboard")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ShowLeaderBoard ();
		} else if (obj.name.Equals ("btn_Achievements")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ShowAchievements ();
		} else if (obj.name.Equals ("btn_SignIn")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.GoogleSignIn ();
		} else if (obj.name.Equals ("btn_Restore")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.Restore ();
		} else if (obj.name.Equals ("btn_Resume")) {
			// Does what the back key does: closing the pause popup plays the click with the state change.
			SingeltonBase<MenuManager>.Instance.BackButtonHandling ();
		} else if (obj.name.Equals ("btn_Ok")) {
			// Closing the thank-you popup makes no state change, so the click is played here.
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<MenuManager>.Instance.BackButtonHandling ();
		} else if (obj.name.Equals ("btn_Home")) {
			// The menu scene loads at the end of the frame; SubMenuManager builds the main menu then.
			Application.LoadLevel ("MenuScene");
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		} else if (obj.name.Equals ("btn_RateNow")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			UserPrefs.isRatesUS = true;
			UserPrefs.Save ();
			GameObject.Destroy (GameObject.FindWithTag ("LevelRateUs"));
		} else if (obj.name.Equals ("btn_Later")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			GameObject.Destroy (GameObject.FindWithTag ("LevelRateUs"));
		}
	}
}
