/*
 * Plays the menu scene through the simulated host by tapping buttons by name, pressing keys and
 * waiting game time. Each test then checks the screen text from Run.Look, the log lines written
 * since a remembered count, the game state and the prefs read back by UserPrefs.Load. Taps that
 * buy something always reach a store that refuses. A direct PurchaseProductResult call with
 * success true is the paid path, and it credits the pack. Each test opens with its own Run.Start,
 * some seeding the save first, and most close by requiring no host errors.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The menu jobs J1 to J7 (MenuScene), played from the start, and the rules they rest on.
public class MenuTests
{
	/// <summary>
	/// The shared product id prefix: a pack's id is this prefix followed by a pack name such as
	/// 1250coins.
	/// </summary>
	const string Pack = "com.brilaro.policedog.simulator3d.";

	static GameManager Game => SingeltonBase<GameManager>.Instance;

	/// <summary>
	/// Passes when every wanted line is present anywhere, in any order; extra lines are allowed.
	/// </summary>
	static void Has(string[] lines, params string[] wanted)
	{
		foreach (string line in wanted) {
			Assert.Contains(line, lines);
		}
	}

	[Fact]
	public void J1_LaunchLogsPlaysMenuMusicShowsAnAdAndTheMainMenu()
	{
		Run.Start();
		// Since(0) gives every line logged since the start.
		Has(Run.Since(0), "analytics: design GameLaunch:Splash", "audio: Music play menuBG", "ads: interstitial shown");
		string screen = Run.Look();
		Assert.Contains("panel MainMenu(Clone)", screen);
		// Each button is listed on the screen as its name followed by ": ".
		foreach (string button in new[] { "btn_Play", "btn_Store", "btn_Sound", "btn_Music", "btn_Leaderboard", "btn_Achievements", "btn_SignIn", "btn_Restore" }) {
			Assert.Contains(button + ": ", screen);
		}
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J2_MainMenuButtons_TogglesSavedAndMuteTheNextLaunch_ServicesAnswer_StoreOpens()
	{
		Run.Start();
		// The Load right after the tap shows that the sound toggle is saved at once.
		Run.Tap("btn_Sound");
		UserPrefs.Load();
		Assert.False(UserPrefs.isSound);
		Run.Tap("btn_Music");
		int from = Host.Lines.Count;
		Run.Tap("btn_Leaderboard");
		Run.Tap("btn_Achievements");
		Run.Tap("btn_SignIn");
		Run.Tap("btn_Restore");
		string[] lines = Run.Since(from);
		// With sound off, button clicks are logged as muted.
		Has(lines, "audio: Effects playOneShot buttonClick (muted)", "games: sign-in refused", "billing: nothing to restore");
		// Leaderboard and achievements each log this line once, so the count is two.
		Assert.Equal(2, lines.Count(l => l == "games: no player is signed in"));
		Run.Tap("btn_Store");
		Assert.Contains("panel StoreMenu(Clone)", Run.Look());
		Assert.Contains("lbl_CoinsStoreMenu: 0", Run.Look());
		Assert.DoesNotContain("MainMenu", Run.Look());
		UserPrefs.Load();
		bool sound = UserPrefs.isSound, music = UserPrefs.isMusic;
		Assert.False(sound);
		Assert.False(music);
		Assert.Equal(0, Host.Errors);

		// A new run with that save: both sources start muted; sound on again unmutes the clicks.
		Run.Start(save: () => { UserPrefs.isSound = sound; UserPrefs.isMusic = music; });
		Assert.Contains("audio: Music play menuBG (muted)", Run.Since(0));
		Run.Tap("btn_Sound");
		// The click of the tap that turns sound back on is still logged as muted; the next tap is
		// heard.
		Assert.Contains("audio: Effects playOneShot buttonClick (muted)", Run.Since(0));
		from = Host.Lines.Count;
		Run.Tap("btn_Leaderboard");
		Assert.Contains("audio: Effects playOneShot buttonClick", Run.Since(from));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J3_Navigation_PlayPlayAreaLoadsPlay_BackButtonsGoOneMenuBack()
	{
		// Seeds episode 2, so the saved 1 below can only have come from choosing Lawn.
		Run.Start(save: () => UserPrefs.currentEpisode = 2);
		Run.Tap("btn_Play");
		Assert.Contains("panel PlayerSelectionMenu(Clone)", Run.Look());
		Run.Tap("btn_Play");
		Assert.Contains("panel AreaSelection", Run.Look());
		// The area menu's back button is called Back; the dog selection's is btn_Back.
		Run.Tap("Back");
		Assert.Contains("panel PlayerSelectionMenu(Clone)", Run.Look());
		Assert.DoesNotContain("AreaSelection", Run.Look());
		Run.Tap("btn_Back");
		// The main menu has to be the first panel listed.
		Assert.StartsWith("panel MainMenu(Clone)", Run.Look());
		Assert.DoesNotContain("PlayerSelectionMenu", Run.Look());
		Run.Tap("btn_Play");
		Run.Tap("btn_Play");
		Run.Tap("Lawn");
		Assert.Equal("PoliceDog_Sim", Host.SceneName);
		UserPrefs.Load();
		Assert.Equal(1, UserPrefs.currentEpisode);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J4_DogSelection_ShowsOnlyThatDogItsStatsAndPriceAndBarksEvery3s()
	{
		Run.Start();
		Run.Tap("btn_Play");
		// Back from the area menu by the key: the menu that it builds takes the very next tap.
		Run.Tap("btn_Play");
		Run.Key("Escape");
		// Dog3 is index 2, so its description comes from PLAYER_DESCRIPTION[2], since the index
		// starts at 0.
		Run.Tap("btn_Dog3");
		string screen = Run.Look();
		Has(screen.Split('\n'), "img_PlayerName: DogName3, 1", "img_RunStats: statsBar, 0.85", "img_JumpStats: statsBar, 0.85",
			"lbl_PlayerDescription: " + Constants.PLAYER_DESCRIPTION[2], "panel BuyPanel", "lbl_PlayerPrice: 2500", "lbl_CoinsSelectionMenu: 0");
		Assert.NotNull(GameObject.Find("Dog3"));
		Assert.Null(GameObject.Find("Dog1"));
		int from = Host.Lines.Count;
		Run.Wait(7);
		// Exactly three barks have to fall in the seven seconds.
		Assert.Equal(new[] { "audio: Dog3 play bark", "audio: Dog3 play bark", "audio: Dog3 play bark" }, Run.Since(from).Where(l => l.Contains("bark")));
		Run.Tap("btn_Dog1");
		// Dog1 is unlocked from the start, so selecting it hides the buy panel.
		Assert.DoesNotContain("BuyPanel", Run.Look());
		Assert.Contains("img_PlayerName: DogName1, 1", Run.Look());
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J5_BuyingADog_YesWithEnoughCoinsUnlocksIt_FromPlayItGoesOn()
	{
		// Dog3 costs 2500, so 3500 coins leave 1000 after the purchase.
		Run.Start(save: () => UserPrefs.totalCoins = 3500);
		Run.Tap("btn_Play");
		Run.Tap("btn_Dog3");
		Run.Tap("btn_Buy");
		Assert.Contains("panel BuyPopup(Clone)", Run.Look());
		Run.Tap("btn_Yes");
		string screen = Run.Look();
		Assert.DoesNotContain("BuyPopup", screen);
		Assert.DoesNotContain("BuyPanel", screen);
		// The Dog3 line is matched together with the Dog4 line after it, so the match covers the
		// whole Dog3 entry.
		Assert.Contains("btn_Dog3: none, 1\nbtn_Dog4", screen);
		Assert.Contains("lbl_CoinsSelectionMenu: 1000", screen);
		UserPrefs.Load();
		Assert.Equal(1000, UserPrefs.totalCoins);
		Assert.Equal(new[] { true, false, true, false }, UserPrefs.playerUnlockArray);

		// Play on a locked dog opens the popup; a purchase there moves on to the area menu.
		Run.Tap("btn_Dog2");
		// Dog2 is locked, so Play opens the buy popup. Buying it spends the remaining 1000 coins,
		// leaving 0, and opens the area menu.
		Run.Tap("btn_Play");
		Run.Tap("btn_Yes");
		Assert.Contains("panel AreaSelection", Run.Look());
		Assert.Contains("lbl_CoinsAreaSelection: 0", Run.Look());
		UserPrefs.Load();
		Assert.Equal(new[] { true, true, true, false }, UserPrefs.playerUnlockArray);
		// The saved id counts from 0, so 1 is Dog2.
		Assert.Equal(1, UserPrefs.playerID);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J6_Store_UnpaidPackLoggedNothingCredited_RemoveAds_BackToTheMainMenu()
	{
		Run.Start(save: () => UserPrefs.totalCoins = 300);
		Run.Tap("btn_Store");
		Assert.Contains("lbl_CoinsStoreMenu: 300", Run.Look());
		int from = Host.Lines.Count;
		Run.Tap("btn_Package1");
		string[] lines = Run.Since(from);
		// The refused purchase logs the failure analytics event with 99 and credits nothing.
		Has(lines, "billing: purchase " + Pack + "1250coins refused (no store here)", "analytics: design Store:IAP:Fail:99");
		Assert.DoesNotContain(lines, l => l.StartsWith("billing: consumed"));
		Assert.DoesNotContain("LevelThankyou", Run.Look());
		Assert.Contains("lbl_CoinsStoreMenu: 300", Run.Look());
		// This tap alone sets the ad opt-out, as the assertion below shows.
		Run.Tap("btn_RemoveAds");
		Run.Tap("btn_Back");
		Assert.StartsWith("panel MainMenu(Clone)", Run.Look());
		Assert.DoesNotContain("StoreMenu", Run.Look());
		UserPrefs.Load();
		Assert.Equal(300, UserPrefs.totalCoins);
		Assert.Equal(0, UserPrefs.totalGems);
		Assert.True(UserPrefs.isIgnoreAds);
		// Back from the dog selection to the main menu shows an ad, unless ads were removed.
		from = Host.Lines.Count;
		Run.Tap("btn_Play");
		Run.Tap("btn_Back");
		Assert.DoesNotContain(Run.Since(from), l => l.StartsWith("ads:"));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J7_AreaMenu_OutdoorSavesEpisode2AndLoadsPlayWithItsHud()
	{
		Run.Start();
		Run.Tap("btn_Play");
		Run.Tap("btn_Play");
		Run.Tap("Outdoor");
		Run.Wait(2);
		UserPrefs.Load();
		Assert.Equal(2, UserPrefs.currentEpisode);
		Assert.Equal("PoliceDog_Sim", Host.SceneName);
		// Each HUD line reads name, sprite, then fill. The buttons show none with fill 1.
		Has(Run.Look().Split('\n'), "btn_Pause: none, 1", "btn_Jump: none, 1", "lbl_CoinsHUD: 0");
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void MenuChangeState_TakesTheStateFromTheMenusName_LoadingStartsPlay()
	{
		Run.Start();
		MenuManager menus = SingeltonBase<MenuManager>.Instance;
		// Menus 0 to 2 map to these states. Menu 3 passes through LOADING straight to GAMEPLAY,
		// and the scene loads within 0.1 s.
		GameManager.GameState[] states = { GameManager.GameState.MAINMENU, GameManager.GameState.PLAYERSELECTIONMENU, GameManager.GameState.EPISODEMENU };
		for (int i = 0; i < states.Length; i++) {
			menus.currentMenu = i;
			menus.ChangeState();
			Assert.Equal(states[i], Game.GetCurrentGameState());
		}
		int from = Host.Lines.Count;
		menus.currentMenu = 3;
		menus.ChangeState();
		Assert.Equal(GameManager.GameState.GAMEPLAY, Game.GetCurrentGameState());
		Assert.Equal(GameManager.GameState.LOADING, Game.GetPreviousGameState());
		Has(Run.Since(from), "audio: Effects playOneShot buttonClick", "analytics: design PlayArea:Start", "ads: interstitial shown");
		Run.Wait(0.1f);
		Assert.Equal("PoliceDog_Sim", Host.SceneName);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void BackKey_ClosesPopupsAndTheStore_GoesBackOneMenu_QuitsAtTheMainMenu_PausesInPlay()
	{
		Run.Start();
		// A direct paid result opens the thank-you panel, and Escape closes only that panel.
		Game.PurchaseProductResult(Pack + "1250coins", true, "", "");
		Run.Key("Escape");
		Assert.Equal("panel MainMenu(Clone)", Run.Look().Split('\n')[0]);
		Assert.DoesNotContain("LevelThankyou", Run.Look());
		Assert.False(Host.QuitRequested);
		Run.Tap("btn_Play");
		Run.Tap("btn_Store");
		// Escape closes the store opened from the dog selection and stays in PLAYERSELECTIONMENU.
		Run.Key("Escape");
		Assert.Equal(GameManager.GameState.PLAYERSELECTIONMENU, Game.GetCurrentGameState());
		Assert.DoesNotContain("StoreMenu", Run.Look());
		Assert.Contains("panel PlayerSelectionMenu(Clone)", Run.Look());
		Run.Tap("btn_Play");
		Run.Key("Escape");
		Assert.Equal(GameManager.GameState.PLAYERSELECTIONMENU, Game.GetCurrentGameState());
		Assert.DoesNotContain("AreaSelection", Run.Look());
		Run.Key("Escape");
		Assert.Equal(GameManager.GameState.MAINMENU, Game.GetCurrentGameState());
		Assert.StartsWith("panel MainMenu(Clone)", Run.Look());
		Assert.False(Host.QuitRequested);
		// Escape at the main menu, with nothing left open, asks the host to quit.
		Run.Key("Escape");
		Assert.True(Host.QuitRequested);
		Assert.Equal(0, Host.Errors);

		// With the tutorial finished, Escape in play opens the pause panel and sets timeScale to
		// 0. A second Escape resumes at 1.
		Run.ToPlay(() => UserPrefs.isTutorialFinished = true);
		Run.Key("Escape");
		Assert.Equal(GameManager.GameState.PAUSEMENU, Game.GetCurrentGameState());
		Assert.Contains("panel LevelExit(Clone)", Run.Look());
		Assert.Equal(0f, Time.timeScale);
		Run.Key("Escape");
		Assert.Equal(GameManager.GameState.GAMEPLAY, Game.GetCurrentGameState());
		Assert.DoesNotContain("LevelExit", Run.Look());
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void BuyWithTooFewCoins_OffersThePackThatCoversThePrice_UnpaidChangesNothing_NoCloses()
	{
		Run.Start();
		Run.Tap("btn_Play");
		// Each dog, the pack offered with 0 coins, and the price logged when that purchase fails.
		// Worked: Dog3 costs 2500, which is more than 1250 and at most 2950, so the 2950 pack is
		// offered.
		foreach ((int dog, string pack, int price) in new[] { (2, "1250coins", 99), (3, "2950coins", 99), (4, "6550coins", 299) }) {
			Run.Tap("btn_Dog" + dog);
			Run.Tap("btn_Buy");
			int from = Host.Lines.Count;
			Run.Tap("btn_Yes");
			Has(Run.Since(from), "billing: purchase " + Pack + pack + " refused (no store here)", "analytics: design Store:IAP:Fail:" + price);
			// After a refused purchase the popup stays open until btn_No closes it.
			Assert.Contains("panel BuyPopup(Clone)", Run.Look());
			Run.Tap("btn_No");
			Assert.DoesNotContain("BuyPopup", Run.Look());
		}
		UserPrefs.Load();
		Assert.Equal(0, UserPrefs.totalCoins);
		Assert.Equal(new[] { true, false, false, false }, UserPrefs.playerUnlockArray);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void PaidPath_EachPackCreditsItsCoinsAndGems_RemovesAds_ThanksAndRefreshesTheLabels()
	{
		Run.Start();
		Run.Tap("btn_Store");
		// Each product id with the coins and gems it credits. Two ids do not use the prefix.
		// Worked: the running totals end at 24800 coins and 88 gems.
		var packs = new[] { (Pack + "1250coins", 1250, 0), (Pack + "2950coins", 2950, 8), (Pack + "6550coins", 6550, 0),
			("com.brilaro.mermaid.gems35", 0, 35), ("com.brilaro.mermaid.coins7500gems45", 7500, 45), (Pack + "vgp6550coins", 6550, 0) };
		int coins = 0, gems = 0;
		foreach ((string pack, int packCoins, int packGems) in packs) {
			int from = Host.Lines.Count;
			Game.PurchaseProductResult(pack, true, "", "");
			coins += packCoins;
			gems += packGems;
			UserPrefs.Load();
			Assert.Equal((coins, gems), (UserPrefs.totalCoins, UserPrefs.totalGems));
			Assert.Contains("billing: consumed " + pack, Run.Since(from));
			Assert.Contains("panel LevelThankyou(Clone)", Run.Look());
			Assert.Contains("lbl_CoinsStoreMenu: " + coins, Run.Look());
			Run.Tap("btn_Ok");
			Assert.DoesNotContain("LevelThankyou", Run.Look());
		}
		Assert.True(UserPrefs.isIgnoreAds);
		Assert.True(UserPrefs.isCoinsPurchsed);
		// In the dog selection the coin and gem labels are refreshed.
		Run.Tap("btn_Back");
		Run.Tap("btn_Play");
		// This lands while the dog selection is open and refreshes both of its labels, to 27750
		// coins and 96 gems.
		Game.PurchaseProductResult(Pack + "2950coins", true, "", "");
		Has(Run.Look().Split('\n'), "lbl_CoinsSelectionMenu: " + (coins + 2950), "lbl_GemsSelectionMenu: " + (gems + 8), "panel LevelThankyou(Clone)");
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void UserPrefs_SaveWritesEverySavedField_LoadReadsThemBack_OrTheDefaults()
	{
		Run.Start();
		// Every public static field of UserPrefs except the two flags that are not saved.
		FieldInfo[] fields = typeof(UserPrefs).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Where(f => f.Name != "isAmazonBuild" && f.Name != "canRecord").ToArray();
		// Every saved field set away from its default, then scrambled after the save.
		int n = 2;
		foreach (FieldInfo f in fields) {
			object v = f.GetValue(null);
			// Each int gets a distinct value counting up from 2, and each bool flips. Bool arrays
			// flip their even indices. Other values, the decoration table, stay as they are.
			f.SetValue(null, v is int ? n++ : v is bool b ? !b : v is bool[] a ? a.Select((x, i) => i % 2 == 0 ? !x : x).ToArray() : v);
		}
		UserPrefs.decorationPropsUnlockArray["piano"] = true;
		// The expected values are cloned, so the scrambling that follows cannot change them.
		object[] saved = fields.Select(f => f.GetValue(null) is ICloneable c ? c.Clone() : f.GetValue(null)).ToArray();
		UserPrefs.Save();
		// The host is reset on the same data folder, so the values have to come back through the
		// save.
		Host.Reset(Run.Data);
		foreach (FieldInfo f in fields) {
			object v = f.GetValue(null);
			// The second scramble differs from the first: every int becomes -1, whole arrays flip
			// and the table becomes empty. A field that Load fails to restore therefore cannot
			// match its expected value.
			f.SetValue(null, v is int ? -1 : v is bool b ? !b : v is bool[] a ? a.Select(x => !x).ToArray() : (object)new Hashtable());
		}
		UserPrefs.Load();
		for (int i = 0; i < fields.Length; i++) {
			// The table is compared entry by entry, and arrays by their contents.
			if (saved[i] is Hashtable table) {
				foreach (DictionaryEntry e in table) {
					Assert.Equal(e.Value, UserPrefs.decorationPropsUnlockArray[e.Key]);
				}
			} else {
				Assert.True(Equals(saved[i], fields[i].GetValue(null)) || saved[i] is bool[] a && a.SequenceEqual((bool[])fields[i].GetValue(null)), fields[i].Name);
			}
		}
		// The table is back to six entries, although it was emptied before Load.
		Assert.Equal(6, UserPrefs.decorationPropsUnlockArray.Count);

		// Nothing saved: the defaults; a shorter saved array keeps its size.
		Run.Start();
		// A two-entry array is kept at four entries on load. Worked: "0,1" gives false, true, then
		// false for the two missing entries.
		PlayerPrefs.SetString("playerUnlockArray", "0,1");
		UserPrefs.Load();
		Assert.Equal(new[] { false, true, false, false }, UserPrefs.playerUnlockArray);
		Assert.Equal((1, 0, 0), (UserPrefs.currentEpisode, UserPrefs.playerID, UserPrefs.totalCoins));
		Assert.True(UserPrefs.isMusic && UserPrefs.isSound && !UserPrefs.isTutorialFinished && !UserPrefs.isIgnoreAds);
		// A fresh save still gives the challenge array 11 entries.
		Assert.Equal(11, UserPrefs.randomizeLocationChallenge.Length);
		Assert.All(UserPrefs.decorationPropsUnlockArray.Values.Cast<bool>(), Assert.False);
	}
}
