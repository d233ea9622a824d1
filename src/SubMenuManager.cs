using UnityEngine;
using System.Collections;

/// <summary>
/// Opens the popups that belong to a game state; GameManager.ChangeState calls SwitchMenu on every
/// change, after the new state is set.
/// </summary>
public class SubMenuManager : SingeltonBase<SubMenuManager> {

	public void SwitchMenu (GameManager.GameState state) {
		// Only the pause popup freezes play; any other state lets it run again.
		if (state == GameManager.GameState.PAUSEMENU) {
			Time.timeScale = 0f;
		} else {
			Time.timeScale = 1f;
		}

		switch (state) {
		case GameManager.GameState.STORE:
			// A store already open is not opened twice.
			if (GameObject.FindWithTag ("StoreMenu") == null) {
				Instantiate (Resources.Load ("uGUIMenus/StoreMenu"));
			}
			break;
		case GameManager.GameState.PAUSEMENU:
			// Closed again by MenuManager.BackButtonHandling (tag LevelExit).
			Instantiate (Resources.Load ("uGUIMenus/LevelExit"));
			break;
		case GameManager.GameState.MAINMENU:
			GameManager.GameState previous = SingeltonBase<GameManager>.Instance.GetPreviousGameState ();
			if (previous == GameManager.GameState.GAMEPLAY || previous == GameManager.GameState.PAUSEMENU) {
				StartCoroutine (StartMenuAfterLoad ());
			}
			break;
		}
	}

	/// <summary>
	/// The Home buttons load MenuScene, which happens at the end of the frame; MenuManager is kept
	/// across scenes, so its Start does not run again and the main menu is built here instead,
	/// with the menu track back in place of the gameplay one that RaceManager started.
	/// </summary>
	IEnumerator StartMenuAfterLoad () {
		yield return null;
		SingeltonBase<MenuManager>.Instance.StartMenu ();
		SingeltonBase<SoundManager>.Instance.setGameLevelSounds (GameManager.SoundState.MENUSOUND);
	}
}
