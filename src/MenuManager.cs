/*
 * Builds and swaps menu screens. It instantiates prefabs from Resources based on GameManager's
 * current state, steps through the ordered MenusArray by index, maps the Escape key to a per-state
 * back action, and starts the async load of the gameplay scene. Every move between screens is
 * reported to GameManager.ChangeState, so GameManager's current and previous state decide what
 * StartMenu, PurchaseProductResult and BackButtonHandling do. Menu instances are later found for
 * destruction by tag, so each spawned prefab must carry a tag that matches the name used here.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class MenuManager : SingeltonBase<MenuManager>
{
	GameObject bullObj;
	public GameObject bullPos;
	private AsyncOperation async;
	/// <summary>
	/// Ordered menu prefabs. Each name, upper-cased, must be a GameState name, and each instance
	/// must be tagged with that name so the next and previous switches can find and destroy it.
	/// </summary>
	public GameObject[] MenusArray;
	/// <summary>
	/// Index into MenusArray for the menu on screen; StartMenu sets it for some states, and the
	/// STORE, EVOLVEMENU and FAMILYMENU branches leave it unchanged.
	/// </summary>
	public int currentMenu;
	
	public bool isVehicleMenuPresent;
	

	/// <summary>
	/// MAINMENU is set before StartMenu reads the current state.
	/// </summary>
	void Start ()
	{		
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.GameState.MAINMENU);
		
		StartMenu ();
		
	}
	
	void GoToGamePlay()
	{
		async = Application.LoadLevelAsync("PoliceDog_Sim");
	}
	
	private void Update ()
	{
		// On Android the hardware back button arrives as KeyCode.Escape.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			BackButtonHandling();	
		}
	}

	/// <summary>
	/// Picks the prefab from the current state. States with no branch fall through to the main menu
	/// and force MAINMENU. PLAYERSELECTIONMENU re-enters its own state, which makes the previous
	/// state PLAYERSELECTIONMENU as well.
	/// </summary>
	public void StartMenu ()
	{
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.MAINMENU) {
			Instantiate (Resources.Load ("uGUIMenus/MainMenu"));
			currentMenu = 0;
		} else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.LEVELSELECTIONMENU) {
			Destroy(bullObj);
			Instantiate (Resources.Load ("Menus/LevelSelectionMenu"));
			currentMenu = 1;
		} else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.VEHICLESELECTIONMENU) {
			Instantiate (Resources.Load ("Menus/VehicleSelectionMenu"));
			currentMenu = 2;
		} else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.STORE) {
			Instantiate (Resources.Load ("uGUIMenus/StoreMenu"));
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Store:Open");
		}
		else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.EVOLVEMENU) 
		{			
			Instantiate (Resources.Load ("uGUIMenus/EvolveMenu"));
		}
		else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.FAMILYMENU) 
		{			
			Instantiate (Resources.Load ("uGUIMenus/FamilyMenu"));
		}
		else if(SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.PLAYERSELECTIONMENU)
		{
			currentMenu = 1;
			Instantiate (Resources.Load ("uGUIMenus/PlayerSelectionMenu"));
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.GameState.PLAYERSELECTIONMENU);
		} else {
			currentMenu = 0;
			Instantiate (Resources.Load ("uGUIMenus/MainMenu"));
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.GameState.MAINMENU);
		}
	}

	/// <summary>
	/// The index grows first so ChangeState reads the new prefab's name. The old instance is then
	/// destroyed by the previous entry's tag. Calling this on the last entry indexes past the array
	/// and throws.
	/// </summary>
	public void SwitchNextMenu ()
	{	
		currentMenu++;
		ChangeState ();
		Instantiate (MenusArray [currentMenu]);
		Destroy (GameObject.FindWithTag (MenusArray [currentMenu - 1].name));
		Resources.UnloadUnusedAssets ();
	}
	
	/// <summary>
	/// The index stays at 0 at the start, so this then re-spawns entry 0 and looks up the tag of
	/// entry 1.
	/// </summary>
	public void SwitchPreviousMenu ()
	{
		if (currentMenu > 0) {
			currentMenu--;
		}
		ChangeState ();
		Instantiate (MenusArray [currentMenu]);
		Destroy (GameObject.FindWithTag (MenusArray [currentMenu + 1].name));
		Resources.UnloadUnusedAssets ();
	}
	
	/// <summary>
	/// The old instance is destroyed and assets are unloaded before the same prefab is spawned
	/// again.
	/// </summary>
	public void ReloadCurrentMenu ()
	{
		Destroy (GameObject.FindWithTag (MenusArray [currentMenu].name));
		Resources.UnloadUnusedAssets ();
		Instantiate (MenusArray [currentMenu]);
	}
	
	/// <summary>
	/// Enum.Parse throws ArgumentException when a prefab name matches no GameState. Parsed states
	/// without a case here change nothing.
	/// </summary>
	public void ChangeState ()
	{	
		
		GameManager.GameState state = (GameManager.GameState)Enum.Parse (typeof(GameManager.GameState),MenusArray [currentMenu].name.ToUpper ());
		
		switch (state) {
		case GameManager.GameState.MAINMENU:
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
			break;
		case GameManager.GameState.PLAYERSELECTIONMENU:
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.PLAYERSELECTIONMENU);	
			break;
		case GameManager.GameState.EPISODEMENU:
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEMENU);	
			break;
		case GameManager.GameState.VEHICLESELECTIONMENU:
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
			break;
		case GameManager.GameState.LEVELSELECTIONMENU:
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSELECTIONMENU);	
			break;
		
		case GameManager.GameState.LOADING:
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
			// The coroutine loads the gameplay scene after the LOADING state and click sound are
			// set.
			StartCoroutine (LoadScene (0.2f));
				break;
		}
	}
	
	public void ChangeState (GameManager.GameState state)
	{
		SingeltonBase<GameManager>.Instance.ChangeState (state);
	}
	
	/// <summary>
	/// STORE is set first, so SubMenuManager and the sound run before the store prefab exists; the
	/// store opens on screen 1.
	/// </summary>
	public void OpenStore ()
	{
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		
		Resources.UnloadUnusedAssets ();
		UserPrefs.currentStoreMenuScreen = 1;
		Instantiate (Resources.Load ("Menus/StoreMenu"));
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Store:Open");
	}

	/// <summary>
	/// Only a successful result refreshes anything. The current state picks which balance labels to
	/// update, and the thank-you popup appears in every case, including states with no label case.
	/// </summary>
	public void PurchaseProductResult (string package, bool result)
	{

		if (result) {
			switch (SingeltonBase<GameManager>.Instance.GetCurrentGameState ()) {
		
			case GameManager.GameState.STORE:
				GameObject.FindWithTag ("StoreMenu").GetComponentInChildren<StoreMenuListener> ().UpdateCoinsGems ();
				
				break;
			case GameManager.GameState.VEHICLESELECTIONMENU:
				Debug.Log ("enter in purchase vehic");
				break;
			case GameManager.GameState.EPISODEMENU:
				Debug.Log ("enter in purchase episdoe");
				break;
			case GameManager.GameState.GAMEPLAY:
				
				GameObject.Find ("lbl_CoinsHUD").GetComponent<Text> ().text = UserPrefs.totalCoins.ToString ();
				break;
			case GameManager.GameState.PLAYERSELECTIONMENU:
				GameObject.FindWithTag ("lbl_CoinsSelectionMenu").GetComponent<Text> ().text = UserPrefs.totalCoins.ToString ();
				GameObject.FindWithTag ("lbl_GemsSelectionMenu").GetComponent<Text> ().text = UserPrefs.totalGems.ToString ();	
				break;
			}
			
			Instantiate (Resources.Load ("uGUIMenus/LevelThankyou"));
			Debug.Log ("enter in purchase thank you called.");

		}
	}

	/// <summary>
	/// Episodes 1 to 3 start the same scene load; any other value leaves async as it was. GAMEPLAY
	/// is set before yielding, so gameplay state is active while the scene is still loading.
	/// </summary>
	public IEnumerator LoadScene (float waitTime)
	{
		switch (UserPrefs.currentEpisode) {
		case 1:
			 async = Application.LoadLevelAsync("PoliceDog_Sim");
			break;
		case 2:
			 async = Application.LoadLevelAsync ("PoliceDog_Sim");
			break;
		case 3:
			  async = Application.LoadLevelAsync ("PoliceDog_Sim");
			break;
		}
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.NONE, GameManager.GameState.GAMEPLAY);
		yield return async;
	}
	
	/// <summary>
	/// A thank-you or buy popup takes priority: if one exists, only it is destroyed and the state
	/// stays as it is. Otherwise the current state picks the back action.
	/// </summary>
	public void BackButtonHandling ()
	{
		GameObject go = GameObject.FindWithTag ("LevelThankyou");
		// An open buy popup is closed too, as the selection menu's own Back button does.
		if (go == null) go = GameObject.FindWithTag ("BuyPopup");
		
		if (go != null) {
			Destroy (go);
			Resources.UnloadUnusedAssets ();
		} else {
			
			switch (SingeltonBase<GameManager>.Instance.GetCurrentGameState ()) {
			case GameManager.GameState.LEVELSETTINGS:
				go = GameObject.FindWithTag ("LevelSettings");
				
				if (go != null) {
					Destroy (go);
					Resources.UnloadUnusedAssets ();
				}
				break;
			case GameManager.GameState.OUTOFCOINS:
				go = GameObject.FindWithTag ("LevelOutOfCoins");
				if (go != null) {
					Destroy (go);
					Resources.UnloadUnusedAssets ();
					// Returns to the state before the out-of-coins popup, with a click sound.
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState ());
				}
				break;
			case GameManager.GameState.PLAYERSELECTIONMENU:
				SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu ();
				break;
			case GameManager.GameState.EPISODEMENU:
				SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu ();				
				break;
			case GameManager.GameState.LEVELSELECTIONMENU:
				SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu ();
				break;
			case GameManager.GameState.MAINMENU:
				// Back on the main menu exits the app.
				Application.Quit ();
				break;
			
			case GameManager.GameState.REWARDMENU:
				Destroy (GameObject.FindWithTag ("RewardMenu"));

				Application.Quit ();
				
				break;
			case GameManager.GameState.STORE:
				Destroy (GameObject.FindWithTag ("StoreMenu"));
				
				Resources.UnloadUnusedAssets ();
				
				// The state goes back first, so StartMenu rebuilds the screen for the restored
				// state.
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState ());
				SingeltonBase<MenuManager>.Instance.StartMenu ();
				
				break;
			case GameManager.GameState.GAMEPLAY:
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
				// The pause from the back key shows an ad, as the pause button does.
				SingeltonBase<AdsManager>.Instance.DisplayAd ();
				break;
			case GameManager.GameState.PAUSEMENU:
				// Closing the pause menu returns to the state before it, normally gameplay.
				Destroy (GameObject.FindWithTag ("LevelExit"));			
				Resources.UnloadUnusedAssets ();
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState ());
				break;
			case GameManager.GameState.THANKYOU:
				Destroy (GameObject.FindWithTag ("LevelThankyou"));
				Resources.UnloadUnusedAssets ();
				// Unlike the other popups, this return plays no click sound.
				SingeltonBase<GameManager>.Instance.ChangeState (SingeltonBase<GameManager>.Instance.GetPreviousGameState ());
				break;
			case GameManager.GameState.EPISODEUNLOCK:
				Destroy (GameObject.FindWithTag ("LevelUnlockEpisode"));
				Resources.UnloadUnusedAssets ();
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState ());
				break;
			case GameManager.GameState.RATEUS:
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState ());
				break;
			case GameManager.GameState.LOCKEDLEVELUNLOCK:
				Destroy (GameObject.FindWithTag ("LockedLevelSkip"));
				Resources.UnloadUnusedAssets ();
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState ());
				break;
			// In any other state Escape does nothing.
			default:
				break;
			}
		}
	}
}
