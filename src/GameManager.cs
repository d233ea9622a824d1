/*
 * Holds the game's current and previous GameState and its current SoundState, and routes every
 * change through ChangeState. A game state change goes to SubMenuManager, can trigger ads and a
 * rate-us prompt, and logs to GAManager. A sound change goes to SoundManager. It also runs store
 * flow: purchase requests go to StoreManager, and PurchaseProductResult credits coins and gems
 * into UserPrefs, logs the sale and then tells MenuManager so labels refresh. Coin and gem
 * balances change only through the Add and Subtract methods, which save UserPrefs each time.
 */
using UnityEngine;

public class GameManager : SingeltonBase<GameManager>
{	
	/// <summary>
	/// MenuManager.ChangeState() upper-cases menu prefab names and parses them into this enum, so a
	/// prefab named "LevelSelectionMenu" maps to LEVELSELECTIONMENU; renaming a value breaks that
	/// lookup.
	/// </summary>
	public enum GameState
	{
		INTRO, MAINMENU, EPISODEMENU, LEVELSELECTIONMENU,VEHICLESELECTIONMENU,CAMERAROTATION,CRASHED, TIMEOVER,PAUSED,
		GAMEPLAY,RATEUS,OUTOFCOINS,STORE,LEVELCOMPLETE,LEVELSKIP,LEVELSETTINGS,PAUSEMENU,THANKYOU,EPISODEUNLOCK,LOADING,
		REWARDMENU,UNLOCKALLLEVELS,LOCKEDLEVELUNLOCK,DOOROPENED, TUTORIAL,DOORCLOSED, ATTACKINSTRUCTIONS, Escape, EVOLVEMENU,
		FAMILYMENU,PLAYERSELECTIONMENU, BUYMOREHINTS
	}
	/// <summary>
	/// ChangeState(SoundState) stores one of these values and then calls SoundManager.PlaySound;
	/// NONE is passed when the gameplay scene starts loading.
	/// </summary>
	public enum SoundState
	{
		BUTTONCLICKSOUND,MUTESOUND,UNMUTESOUND,MENUSOUND,QUESTCOMPLETIONSOUND,LEVELUPSOUND,STINGBOMBSOUND,PREYEATSOUND,
		PLAYERATTACKSOUND,DIGSOUND,PLAYERRUNSOUND,PLAYERDEATHSOUND,WATERSPLASHSOUND,PLAYERHEALTHDOWNSOUND,PREYATTACKSOUND,
		PREYDEATHSOUND,MUTEMUSIC,UNMUTEMUSIC,HITSOUND,UPGRADESOUND,THUNDERSOUND,RAINSOUND,NIGHTBGSOUND,GAMEPLAYSOUND,
		MAINMENUSOUND, NONE
	}
	// Variables 
	
	public delegate void StateHandler(GameState state);
	public event StateHandler OnStateChange;
	
	/// <summary>
	/// Written only by SetGameState, so it holds the state before the last ChangeState call; back
	/// handling returns to it.
	/// </summary>
	GameState previousGameState;
	GameState currentGameState;
	SoundState currentSoundState;
	
	/// <summary>
	/// Counts entries into GAMEPLAY. Example: play (1), main menu, play (2), main menu, and the
	/// rate prompt is scheduled and the count resets to 0.
	/// </summary>
	int RateUsCount;

	/// <summary>
	/// True until the first MAINMENU entry shows an ad, so the first main menu after launch shows
	/// one whatever the previous state was.
	/// </summary>
	bool gameLaunch = true;
	/// <summary>
	/// Resets the ad counter and applies saved mute settings through the normal sound path, so
	/// PlaySound runs for each setting that is off.
	/// </summary>
	void Start ()
	{	
		Constants.AdsCounter = 0;
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("GameLaunch:Splash");
		
		if (!UserPrefs.isMusic) {
			SingeltonBase<GameManager>.Instance.ChangeState (SoundState.MUTEMUSIC);
		}
		if (!UserPrefs.isSound) {
			SingeltonBase<GameManager>.Instance.ChangeState (SoundState.MUTESOUND);
		}
	}

	void Update ()
	{
	}

	public GameState GetCurrentGameState ()
	{
		return currentGameState;
	}

	public GameState GetPreviousGameState ()
	{
		return previousGameState;
	}

	public SoundState GetSoundState ()
	{
		return currentSoundState;
	}

	/// <summary>
	/// The old current state moves to previous on every call, even when the new state equals it;
	/// that makes both values the same.
	/// </summary>
	private void SetGameState (GameState state)
	{
		previousGameState = currentGameState;
		currentGameState = state;
	}

	private void SetSoundState (SoundState state)
	{
		currentSoundState = state;
	}

	private void InstRateUs ()
	{
		Instantiate (Resources.Load ("uGUIMenus/LevelRateUs"));
	}

	/// <summary>
	/// The new state is stored before SubMenuManager and the switch below run, so both see it
	/// through GetCurrentGameState.
	/// </summary>
	public void ChangeState (GameState state)
	{
	    Debug.Log ("curre state game maneg " + SingeltonBase<GameManager>.Instance.GetCurrentGameState ());
		SetGameState (state);
		
		// Checks the requested state, so the prompt is scheduled only when entering the main menu
		// after the second gameplay entry and only if the user has not rated.
		if(RateUsCount == 2 && state == GameState.MAINMENU && !UserPrefs.isRatesUS) {
			RateUsCount =0;
			// Invoke finds the method by its name string, so renaming InstRateUs needs this string
			// changed too; the prompt appears one second later.
			Invoke("InstRateUs",1f);	
		}
		
		
		// Runs for every state, including states that have no case in the switch below.
		SingeltonBase<SubMenuManager>.Instance.SwitchMenu (state);
		switch (currentGameState) {
		case GameState.INTRO:
			break;
		case GameState.MAINMENU:
			// An ad shows on the main menu when coming from player selection, the pause menu or
			// gameplay, or on the first main menu after launch.
			if ( SingeltonBase<GameManager>.Instance.GetPreviousGameState () == GameState.PLAYERSELECTIONMENU || SingeltonBase<GameManager>.Instance.GetPreviousGameState () == GameState.PAUSEMENU||gameLaunch || SingeltonBase<GameManager>.Instance.GetPreviousGameState () == GameState.GAMEPLAY) {
				SingeltonBase<AdsManager>.Instance.DisplayAd ();
				gameLaunch = false;
			}
			break;
		case GameState.TIMEOVER:
			break;
		case GameState.PAUSED:
			break;
		case GameState.LEVELCOMPLETE:
			break;
		case GameState.GAMEPLAY:
			// Each gameplay entry also logs a start event and requests an ad.
			RateUsCount++;
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayArea:Start");
			SingeltonBase<AdsManager>.Instance.DisplayAd ();
			break;
		case GameState.CRASHED:
			break;
		}
	}
	
	/// <summary>
	/// The sound state is stored before PlaySound runs, and PlaySound takes no argument.
	/// </summary>
	public void ChangeState (SoundState soundState)
	{
		SetSoundState (soundState);
		
		SingeltonBase<SoundManager>.Instance.PlaySound ();
	}

	/// <summary>
	/// The sound goes first and the game state second, so the click plays before menus switch.
	/// </summary>
	public void ChangeState (SoundState soundState,GameState gameState)
	{
		ChangeState (soundState);
		
		ChangeState (gameState);
	}

	/// <summary>
	/// The attempt is logged with the package price; an id that matches no constant logs a price of
	/// 0.
	/// </summary>
	public void PurchasePackage (string package)
	{
		SingeltonBase<StoreManager>.Instance.PurchasePackage (package);
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Store:IAP:Try:" + GetPackagePrice (package));
	}
	public void Restore (){
				
		SingeltonBase<StoreManager>.Instance.RestoreCompletedTransactions ();
	}
	#region GoogleServices

	public void ShowLeaderBoard() {
		SingeltonBase<GCManager>.Instance.ShowLeaderBoard();
	}
	
	public void GoogleSignIn() {
		SingeltonBase<GCManager>.Instance.GoogleSignIn();
	}
	public void ShowAchievements() {
		SingeltonBase<GCManager>.Instance.ShowAchievements();
	}
	public void SubmitScore(long vehiclesParked, long coinsCollected) {
		SingeltonBase<GCManager>.Instance.ValidateScore(vehiclesParked, coinsCollected);
	}
	public void SubmitAchievement() {
		SingeltonBase<GCManager>.Instance.ValidateAchievement();
	}
	#endregion
	/// <summary>
	/// Adds to both the spendable total and the lifetime collected count, then saves.
	/// </summary>
	public void AddCoins (int coins)
	{	
		UserPrefs.totalCoins += coins;
		UserPrefs.coinsCollected += coins;
		UserPrefs.Save ();
	}

	/// <summary>
	/// In a challenge the fixed reward is added to totalGems on top of the amount. Example:
	/// AddGems(8) adds 8 plus CHALLENGE_GEMS_REWARD to totalGems but only 8 to gemsCollected.
	/// </summary>
	public void AddGems (int gems)
	{
		if(Variables.challengeState) {
			UserPrefs.totalGems += Constants.CHALLENGE_GEMS_REWARD;
		}
		UserPrefs.totalGems += gems;
		UserPrefs.gemsCollected += gems;
		UserPrefs.Save ();
	}

	/// <summary>
	/// No lower bound is checked here, so confirming the balance is left to callers.
	/// </summary>
	public void SubtractCoins (int coins)
	{	
		UserPrefs.totalCoins -= coins;
		UserPrefs.Save ();
	}

	public void SubtractGems (int gems)
	{
		UserPrefs.totalGems -= gems;
		UserPrefs.Save ();
	}
	
	 /// <summary>
	 /// PurchaseProductResult, LogResourceEvent and GetPackagePrice each compare against these ids,
	 /// so a new package needs a branch in all three.
	 /// </summary>
	 private const string GPLUS_SERVICE_PRODUCT_ID_COINS_1250 ="com.brilaro.policedog.simulator3d.1250coins";
    private const string GPLUS_SERVICE_PRODUCT_ID_COINS_2950 ="com.brilaro.policedog.simulator3d.2950coins";
    private const string GPLUS_SERVICE_PRODUCT_ID_COINS_6550 ="com.brilaro.policedog.simulator3d.6550coins";
	
	private const string GPLUS_SERVICE_PRODUCT_ID_GEMS_35 ="com.brilaro.mermaid.gems35";
	private const string GPLUS_SERVICE_PRODUCT_ID_COINS_GEMS ="com.brilaro.mermaid.coins7500gems45";
	
	private const string GPLUS_SERVICE_PRODUCT_ID_COINS_VGP ="com.brilaro.policedog.simulator3d.vgp6550coins";

	/// <summary>
	/// Logging runs for both outcomes. On success, ads are switched off, the product is consumed,
	/// the package amounts are credited and MenuManager is told. On failure nothing after the logs
	/// runs.
	/// </summary>
	public void PurchaseProductResult (string package, bool result, string purchaseData, string signature)
	{
		LogGAEvent (package, result, purchaseData, signature);
		LogResourceEvent (package);
		if (result) {
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Shop:IAP:Success");
			UserPrefs.isIgnoreAds = true;
			// Consuming a Google Play product lets the same package be bought again.
			GoogleIAB.consumeProduct (package);
			SingeltonBase<SoundManager>.Instance.PlaySound ();
			
			// Each branch records the package amounts in Variables and credits them. An id that
			// matches no branch credits nothing but still saves and notifies MenuManager.
			if (package == GPLUS_SERVICE_PRODUCT_ID_COINS_1250) {
					Variables.currentPackageCoins = 1250;
					Variables.currentPackageGems = 0;
				AddCoins (1250);
				AddGems (0);
				UserPrefs.isCoinsPurchsed = true;
			} else if (package == GPLUS_SERVICE_PRODUCT_ID_COINS_2950) {
				Variables.currentPackageCoins = 2950;
				Variables.currentPackageGems = 8;
				AddCoins (2950);
				AddGems (8);
				UserPrefs.isCoinsPurchsed = true;
				
			} else if (package == GPLUS_SERVICE_PRODUCT_ID_COINS_6550) {
				Variables.currentPackageCoins = 6550;
				Variables.currentPackageGems = 0;
				AddCoins (6550);
				AddGems (0);
				UserPrefs.isCoinsPurchsed = true;
			}  else if (package == GPLUS_SERVICE_PRODUCT_ID_GEMS_35) {
				Variables.currentPackageCoins = 0;
				Variables.currentPackageGems = 35;
				AddCoins (0);
				AddGems (35);
				UserPrefs.isCoinsPurchsed = true;
			} else if (package == GPLUS_SERVICE_PRODUCT_ID_COINS_GEMS) {
				Variables.currentPackageCoins = 7500;
				Variables.currentPackageGems = 45;
				AddCoins (7500);
				AddGems (45);
				UserPrefs.isCoinsPurchsed = true;
			} else if (package == GPLUS_SERVICE_PRODUCT_ID_COINS_VGP) {
				Variables.currentPackageCoins = 6550;
				
				AddCoins (6550);
				UserPrefs.isCoinsPurchsed = true;
			} 
			Debug.Log ("curr package = "+Variables.currentPackageCoins);
			UserPrefs.Save ();
			SingeltonBase<MenuManager>.Instance.PurchaseProductResult (package, result);
		}
	}

	/// <summary>
	/// A success logs a business event with the price. A failure logs a design event with the price
	/// in its name, for example "Store:IAP:Fail:299" for the 6550-coin pack.
	/// </summary>
	private void LogGAEvent (string package, bool result, string purchaseData, string signature)
	{
		if (result) {
			SingeltonBase<GAManager>.Instance.LogBusinessEvent ("Store:IAP:Success", "COINS", GetPackagePrice (package));
		} else {
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Store:IAP:Fail:" + GetPackagePrice (package));
		}
	}
	private void LogResourceEvent(string packageID) {
		 int gem = 0;
		 int coin = 0;
        if (packageID == GPLUS_SERVICE_PRODUCT_ID_COINS_1250) {
			gem = 0;
			coin = 1250;
		} else if (packageID == GPLUS_SERVICE_PRODUCT_ID_COINS_2950) {
			gem = 8;
			coin = 2950;
			
		} else if (packageID == GPLUS_SERVICE_PRODUCT_ID_COINS_6550) {
			gem = 0;
			coin = 6550;
		}  else if (packageID == GPLUS_SERVICE_PRODUCT_ID_GEMS_35) {
			gem = 35;
			coin = 0;
		} else if (packageID == GPLUS_SERVICE_PRODUCT_ID_COINS_GEMS) {
			gem = 45;
			coin = 7500;
		}  else if (packageID == GPLUS_SERVICE_PRODUCT_ID_COINS_VGP) {
			gem = 0;
			coin = 6550;
		} 
		SingeltonBase<GAManager>.Instance.LogBusinessEvent ("Store:IAP:Success", "COINS", GetPackagePrice (packageID));
	}
	
	
	/// <summary>
	/// Maps a product id to its integer price; an unknown id returns 0. Example: the 6550-coin id
	/// returns 299.
	/// </summary>
	private int GetPackagePrice (string package)
	{
		int price = 0;
		if (package == GPLUS_SERVICE_PRODUCT_ID_COINS_1250) {
			price = 99;
		} else if (package == GPLUS_SERVICE_PRODUCT_ID_COINS_2950) {
			price = 99;
			
		} else if (package == GPLUS_SERVICE_PRODUCT_ID_COINS_6550) {
			price = 299;
		}  else if (package == GPLUS_SERVICE_PRODUCT_ID_GEMS_35) {
			price = 499;
		} else if (package == GPLUS_SERVICE_PRODUCT_ID_COINS_GEMS) {
			price = 999;
		} else if (package == GPLUS_SERVICE_PRODUCT_ID_COINS_VGP) {
			price = 799;
		}  
		return price;
	}
	
	/// <summary>
	/// Needs an object tagged Thumb in the scene; with none, FindWithTag returns null and the
	/// SendMessage call throws.
	/// </summary>
	public void AddTime(float time)
	{
		GameObject.FindWithTag("Thumb").SendMessage("AddTime",time);
	}
	/// <summary>
	/// Passes the value to ScaledTimerText on the object tagged TimerText, which must exist.
	/// </summary>
	public void ShowTime(int price)
	{
		GameObject.FindWithTag("TimerText").SendMessage("ScaledTimerText",price);
	}
}
