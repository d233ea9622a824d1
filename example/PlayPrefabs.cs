// The start's (host's) part: the prefabs the gameplay scene's scripts load from Resources.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void RegisterPlayPrefabs()
	{
		Host.RegisterPrefab("uGUIMenus/QuestPickPanel", Host.Asset(PlayQuestPickPanel));
		Host.RegisterPrefab("uGUIMenus/ChallengeStartCounter", Host.Asset(PlayChallengeStartCounter));
		Host.RegisterPrefab("uGUIMenus/QuestComplete", Host.Asset(PlayQuestComplete));
		Host.RegisterPrefab("uGUIMenus/DecorateHomePopup", Host.Asset(PlayDecorateHomePopup));
		Host.RegisterPrefab("Effects/CoinEffect", Host.Asset(() => PlayParticles("CoinEffect")));
		Host.RegisterPrefab("Effects/GemEffect", Host.Asset(() => PlayParticles("GemEffect")));
	}

	// The offer (or failure) callout: the root and each of its two buttons carry the callout script.
	static GameObject PlayQuestPickPanel()
	{
		GameObject root = Build.Panel("QuestPickPanel", null, "QuestPickPanel").gameObject;
		root.AddComponent<QuestPanelCalloutController>();
		// Child 0: the root's Start looks the buttons and labels up under it.
		GameObject panel = Build.Obj("Panel", root);
		foreach (string name in new string[] { "btn_No", "btn_Yes" }) {
			GameObject go = Build.Obj(name, panel);
			go.AddComponent<CanvasGroup>();
			go.AddComponent<Image>();
			Button button = go.AddComponent<Button>();
			button.AddClick(go.AddComponent<QuestPanelCalloutController>(), "DialogueCallback");
		}
		Build.Label("lbl_QuestHeading", panel);
		Build.Label("lbl_QuestDescription", panel, "", "lbl_QuestDescription");
		// Shown by showCallout 3 s after the tutorial's OK.
		Build.Obj("Camera", root).SetActive(false);
		return root;
	}

	// 3, 2, 1, GO, each shown for 1.5 s in turn.
	static GameObject PlayChallengeStartCounter()
	{
		GameObject root = Build.Obj("ChallengeStartCounter", null, "ChallengeStartCounter");
		string[] items = { "3", "2", "1", "GO" };
		for (int i = 0; i < items.Length; i++) {
			Build.Panel(items[i], root, null, i == 0 ? 1f : 0f).gameObject.AddComponent<Animator>();
		}
		root.AddComponent<ChallengeStartCounterScript>();
		return root;
	}

	// The reward panel: its first child holds the coins and gems counts, each a Text as first child.
	static GameObject PlayQuestComplete()
	{
		GameObject root = Build.Panel("QuestComplete", null, "QuestComplete").gameObject;
		GameObject panel = Build.Obj("Panel", root);
		Build.Label("lbl_Coins", Build.Obj("coins", panel), "0");
		Build.Label("lbl_Gems", Build.Obj("gems", panel), "0");
		foreach (string name in new string[] { "btn_Next", "btn_Restart", "btn_Home", "btn_Facebook", "btn_Twitter", "btn_Everyplay" }) {
			GameObject go = Build.Obj(name, panel);
			go.AddComponent<CanvasGroup>();
			go.AddComponent<Image>();
			Button button = go.AddComponent<Button>();
			// Each button branches on its own name.
			button.AddClick(go.AddComponent<QuestCompleteListener>(), "OnBtnClick");
		}
		// The "+1" gem for sharing.
		Build.Panel("img_Share", panel).gameObject.AddComponent<Image>();
		return root;
	}

	static GameObject PlayDecorateHomePopup()
	{
		GameObject root = Build.Panel("DecorateHomePopup").gameObject;
		Build.Label("lbl_DecorateHome", root, "NEW DECORATION FOR YOUR HOME!");
		return root;
	}

	// A pickup burst: stops emitting after 3 s and removes itself once dead.
	static GameObject PlayParticles(string name)
	{
		GameObject effect = Build.Obj(name);
		effect.AddComponent<ParticleSystem>();
		effect.AddComponent<StopParticles>();
		effect.AddComponent<DestroyParticles>();
		return effect;
	}
}
