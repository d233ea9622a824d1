// The start (the host's part): the menu scene "MenuScene" and the menu prefabs it loads.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void RegisterMenu()
	{
		// MenuManager.ChangeState parses each template's name as a GameState; SwitchNextMenu finds the open one by tag = name.
		GameObject mainMenu = ClickMenu("MainMenu", "btn_Play", "btn_Store", "btn_Sound", "btn_Music", "btn_Leaderboard", "btn_Achievements", "btn_SignIn", "btn_Restore");
		GameObject selection = Host.Asset(SelectionMenu);
		GameObject[] menus = { mainMenu, selection, Host.Asset(EpisodeMenu), Host.Asset(LoadingMenu) };
		Host.RegisterPrefab("uGUIMenus/MainMenu", mainMenu);
		Host.RegisterPrefab("uGUIMenus/PlayerSelectionMenu", selection);
		Host.RegisterPrefab("uGUIMenus/BuyPopup", Host.Asset(BuyPopup));
		Host.RegisterPrefab("uGUIMenus/StoreMenu", Host.Asset(StoreMenu));
		Host.RegisterPrefab("uGUIMenus/LevelThankyou", ClickMenu("LevelThankyou", "btn_Ok"));
		Host.RegisterPrefab("uGUIMenus/LevelRateUs", ClickMenu("LevelRateUs", "btn_RateNow", "btn_Later"));
		Host.RegisterPrefab("uGUIMenus/LevelExit", ClickMenu("LevelExit", "btn_Resume", "btn_Home"));
		Host.RegisterPrefab("Referrer", Host.Asset(Referrer));

		Host.RegisterScene("MenuScene", () => {
			// Singletons first, in this order: GameManager.Start logs the launch, MenuManager.Start opens the main menu.
			Build.Obj("GameManager").AddComponent<GameManager>();
			Build.Obj("GAManager").AddComponent<GAManager>();
			SoundManagerObject();
			Build.Obj("MenuManager").AddComponent<MenuManager>().MenusArray = menus;
			Build.Obj("Main Camera", null, "MainCamera", 0, 1, -6).AddComponent<Camera>();
			// PlayerChoiceHandler takes the dogs as MenuPlayers' children in ID order and shows the chosen one.
			GameObject players = Build.Obj("MenuPlayers");
			for (int i = 1; i <= 4; i++) {
				GameObject dog = Build.Obj("Dog" + i, players);
				dog.AddComponent<Animator>();
				Build.Source(dog, Build.Clip("bark"));
				dog.AddComponent<DogMenuSound>();
				dog.SetActive(i == 1);
			}
		});
	}

	// A button whose click passes its own GameObject, as the name-driven handlers expect.
	static Button SelfBtn(string name, GameObject parent, Object target, string method)
	{
		Button button = Build.Btn(name, parent, null, null);
		button.AddClick(target, method, button.gameObject);
		return button;
	}

	// A menu or popup whose buttons all go to its OnClickHandlerScript (SubMenusListener acts by button name).
	static GameObject ClickMenu(string name, params string[] buttons)
	{
		return Host.Asset(() => {
			GameObject root = Build.Panel(name, null, name).gameObject;
			OnClickHandlerScript handler = root.AddComponent<OnClickHandlerScript>();
			foreach (string button in buttons) {
				SelfBtn(button, root, handler, "OnClick");
			}
			return root;
		});
	}

	static GameObject SelectionMenu()
	{
		GameObject root = Build.Panel("PlayerSelectionMenu", null, "PlayerSelectionMenu").gameObject;
		root.AddComponent<Canvas>();
		PlayerChoiceHandler choice = root.AddComponent<PlayerChoiceHandler>();
		PlayerBuyController buy = root.AddComponent<PlayerBuyController>();
		PlayerStatsHandler stats = root.AddComponent<PlayerStatsHandler>();
		SelectionMenuButtonHandler handler = root.AddComponent<SelectionMenuButtonHandler>();
		// Child 0 of each dog button is its lock icon (PlayerBuyController.setButtonsStatus).
		buy.dogButtons = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			buy.dogButtons[i] = Build.Btn("btn_Dog" + (i + 1), root, choice, "onBtnClick", i).gameObject;
			Build.Picture("Lock", buy.dogButtons[i], "lock");
		}
		SelfBtn("btn_Play", root, handler, "onBtnClick");
		SelfBtn("btn_Back", root, handler, "onBtnClick");
		SelfBtn("btn_Store", root, handler, "onBtnClick");
		buy.buyPanel = Build.Panel("BuyPanel", root).gameObject;
		buy.playerPrice = Build.Label("lbl_PlayerPrice", buy.buyPanel);
		Build.Btn("btn_Buy", buy.buyPanel, buy, "onBtnClick");
		buy.totalCoins = Build.Label("lbl_CoinsSelectionMenu", root, "", "lbl_CoinsSelectionMenu");
		Build.Label("lbl_GemsSelectionMenu", root, "", "lbl_GemsSelectionMenu");
		stats.playerName = Build.Picture("img_PlayerName", root);
		stats.runStats = Build.Picture("img_RunStats", root, "statsBar");
		stats.jumpStats = Build.Picture("img_JumpStats", root, "statsBar");
		stats.playerDescription = Build.Label("lbl_PlayerDescription", root);
		return root;
	}

	// The area listener destroys only AreaSelection, so that child carries the visible panel.
	static GameObject EpisodeMenu()
	{
		GameObject root = Build.Obj("EpisodeMenu", null, "EpisodeMenu");
		GameObject areas = Build.Panel("AreaSelection", root, "AreaSelection").gameObject;
		foreach (string name in new[] { "Indoor", "Outdoor", "Lawn", "btn_Store", "Back" }) {
			Button button = Build.Btn(name, areas, null, null);
			button.AddClick(button.gameObject.AddComponent<AreaSelectionListner>(), "BtnOnClick");
		}
		Build.Label("lbl_CoinsAreaSelection", areas, "", "lbl_CoinsAreaSelection");
		Build.Label("lbl_GemsAreaSelection", areas, "", "lbl_GemsAreaSelection");
		return root;
	}

	static GameObject LoadingMenu()
	{
		GameObject root = Build.Panel("Loading", null, "Loading").gameObject;
		Build.Label("lbl_Loading", root, "Loading...");
		return root;
	}

	static GameObject BuyPopup()
	{
		GameObject root = Build.Panel("BuyPopup", null, "BuyPopup").gameObject;
		BuyPopUpController popup = root.AddComponent<BuyPopUpController>();
		SelfBtn("btn_Yes", root, popup, "onBtnClick");
		SelfBtn("btn_No", root, popup, "onBtnClick");
		return root;
	}

	// Each store button has its own listener, which acts by its button's name.
	static GameObject StoreMenu()
	{
		GameObject root = Build.Panel("StoreMenu", null, "StoreMenu").gameObject;
		foreach (string name in new[] { "btn_Package1", "btn_Package2", "btn_Package3", "btn_Package4", "btn_Package5", "btn_Back", "btn_RemoveAds" }) {
			Button button = Build.Btn(name, root, null, null);
			button.AddClick(button.gameObject.AddComponent<StoreMenuListener>(), name == "btn_RemoveAds" ? "Removeads" : "BtnOnClick");
		}
		Build.Label("lbl_CoinsStoreMenu", root, "", "lbl_CoinsStoreMenu");
		return root;
	}

	// Sprites looked up by name: the dogs' name plates (Constants.PLAYER_NAME) and the play HUD's bag and bomb buttons.
	static GameObject Referrer()
	{
		GameObject root = Build.Obj("Referrer", null, "Referrer");
		string[] names = { "bag-up", "bag-press", "bomb-up", "bomb-press", "DogName1", "DogName2", "DogName3", "DogName4" };
		Sprite[] sprites = new Sprite[names.Length];
		for (int i = 0; i < names.Length; i++) {
			sprites[i] = Build.Sprite(names[i]);
		}
		root.AddComponent<ReferenceScript>().sprites = sprites;
		return root;
	}
}
