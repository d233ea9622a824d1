/*
 * Tests play flows by driving the game through the Run helpers. Each fact restarts the game with a
 * fresh save via Run.ToPlay, optionally seeding UserPrefs through a save action. It then taps,
 * moves, presses keys and waits for set times. Assertions read the screen dump from Run.Look, the
 * lines printed since a recorded Host.Lines index, and UserPrefs after a reload. The game's
 * statics (UserPrefs, Variables) are shared state, reset by each ToPlay, and most facts end by
 * requiring Host.Errors to be zero.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The play jobs (J8-J12) from the menus' start, then the rules they rest on.
public class PlayTests
{
	/// <summary>
	/// As a save action it marks the tutorial finished, so play starts in the city; it is passed
	/// alone or called inside larger save actions.
	/// </summary>
	static readonly System.Action Trained = () => UserPrefs.isTutorialFinished = true;

	// The text of the active label `name` on the screen, or null.
	static string Shown(string name)
	{
		// Look prints one "name: text" line per label; the ": " suffix keeps a label from matching
		// another whose name merely starts with it. For "lbl_CoinsHUD: 250", the substring skips
		// the name plus two characters and returns "250".
		string line = Run.Look().Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
		return line == null ? null : line.Substring(name.Length + 2);
	}

	// "goto X" or "tap X", as typed.
	static void Do(string command)
	{
		// Only the first two words count, and any verb other than "goto" is taken as a tap, so
		// "tap btn_Attack" taps btn_Attack.
		string[] words = command.Split(' ');
		if (words[0] == "goto") {
			Run.Goto(words[1]);
		} else {
			Run.Tap(words[1]);
		}
	}

	// Yes on the area's offer, then the countdown (6 s) and the camera cut (4 s) are over.
	static void Accept(string area)
	{
		Run.Goto(area);
		// Run.Tap asserts that the object exists, so the second's wait lets the offer show btn_Yes
		// before it is tapped.
		Run.Wait(1);
		Run.Tap("btn_Yes");
	}

	// Accepted, counted down and past the camera cut.
	static void StartChallenge(string area)
	{
		Accept(area);
		// Twelve seconds cover the countdown and camera cut that J10 times: the quest exists by 7
		// s after Yes and the attack button by 12 s.
		Run.Wait(12);
	}

	[Fact]
	public void J8_HudPauseResumeResetHome()
	{
		// 250 seeded coins must show at once on the HUD.
		Run.ToPlay(() => { Trained(); UserPrefs.totalCoins = 250; });
		Assert.Equal("250", Shown("lbl_CoinsHUD"));
		Transform dog = GameObject.FindWithTag("Player").transform;
		Run.Tap("btn_Jump");
		Run.Wait(0.3f);
		// After 0.3 s the dog is in the air; a second later it is back on the ground at exactly
		// zero.
		Assert.True(dog.position.y > 0.5f);
		Run.Wait(1);
		Assert.Equal(0f, dog.position.y);

		StartChallenge("ChallengeArea1");
		// The index is taken before pausing, so Since(from) holds only the lines the pause
		// printed.
		int from = Host.Lines.Count;
		Run.Tap("btn_Pause");
		string clock = Shown("lbl_TimeHUD");
		Run.Wait(5);
		Assert.Contains("panel LevelExit(Clone)", Run.Look());
		Assert.Contains("ads: interstitial shown", Run.Since(from));
		// The clock text is unchanged after five paused seconds, so time stands still while
		// paused; after Resume it moves again.
		Assert.Equal(clock, Shown("lbl_TimeHUD"));
		Run.Tap("btn_Resume");
		Run.Wait(2);
		Assert.DoesNotContain("LevelExit", Run.Look());
		Assert.NotEqual(clock, Shown("lbl_TimeHUD"));

		from = Host.Lines.Count;
		// Escape opens the exit panel like btn_Pause, with the same ad and frozen clock, and a
		// second Escape closes it.
		Run.Key("Escape");
		clock = Shown("lbl_TimeHUD");
		Run.Wait(2);
		Assert.Contains("panel LevelExit(Clone)", Run.Look());
		Assert.Contains("ads: interstitial shown", Run.Since(from));
		Assert.Equal(clock, Shown("lbl_TimeHUD"));
		Run.Key("Escape");
		Assert.DoesNotContain("LevelExit", Run.Look());

		GameObject hud = GameObject.FindWithTag("Hud");
		Run.Tap("btn_Reset");
		Run.Wait(1);
		// Reset builds a new HUD object, drops the running quest and brings the challenge areas
		// back.
		Assert.NotSame(hud, GameObject.FindWithTag("Hud"));
		Assert.Null(GameObject.FindWithTag("Quest"));
		Assert.NotNull(Host.Find("ChallengeArea1"));

		// btn_Home is tapped with the exit panel showing; it returns to the main menu and plays
		// the menu music.
		Run.Tap("btn_Pause");
		from = Host.Lines.Count;
		Run.Tap("btn_Home");
		Assert.Contains("panel MainMenu(Clone)", Run.Look());
		Assert.Contains("audio: Music play menuBG", Run.Since(from));
		Run.Tap("btn_Play");
		Assert.Contains("panel PlayerSelectionMenu(Clone)", Run.Look());
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J9_TutorialStepsEndAtCityStartAndLaterPlaysSkipIt()
	{
		// No save action, so this is a first play with the tutorial on.
		Run.ToPlay();
		Run.Wait(1.5f);
		// At 1.5 s the camera is held at the tutorial viewpoint and the attack button is hidden;
		// by 7 s the button and the first description show.
		Assert.Equal(Host.Find("TutorialCameraPosition").transform.position, Camera.main.transform.position);
		Assert.DoesNotContain("panel btn_Attack", Run.Look());
		Run.Wait(5.5f);
		Assert.Contains("panel btn_Attack", Run.Look());
		Assert.Equal(Constants.TUTORIAL_DESCRIPTION[1], Shown("lbl_TutorialDescription"));
		// Reaching TutorialArea1..4 shows descriptions 2..5, so each area moves the text one index
		// on.
		for (int step = 1; step <= 4; step++) {
			Run.Goto("TutorialArea" + step);
			Run.Wait(3);
			Assert.Equal(Constants.TUTORIAL_DESCRIPTION[step + 1], Shown("lbl_TutorialDescription"));
		}
		// TutorialArea5 ends the tutorial: the panel goes, the dog is placed at CityStart, the
		// challenge areas appear and the finished flag is saved.
		Run.Goto("TutorialArea5");
		Run.Wait(3);
		Assert.DoesNotContain("panel bg_Tutorial", Run.Look());
		Assert.Equal(Host.Find("CityStart").transform.position, GameObject.FindWithTag("Player").transform.position);
		Assert.NotNull(Host.Find("ChallengeArea1"));
		UserPrefs.Load();
		Assert.True(UserPrefs.isTutorialFinished);
		Assert.Equal(0, Host.Errors);

		// Another first play: leaving the training ground ends it at once.
		Run.ToPlay();
		// Walking off to CityStart in the middle of the tutorial ends it just as finishing it
		// does.
		Run.Goto("CityStart");
		Assert.DoesNotContain("panel bg_Tutorial", Run.Look());
		Assert.NotNull(Host.Find("ChallengeArea1"));
		UserPrefs.Load();
		Assert.True(UserPrefs.isTutorialFinished);

		// The next play of the scene skips it.
		int from = Host.Lines.Count;
		// After Reset, TutorialArea0 is absent and no Tutorial:Start event is sent.
		Run.Tap("btn_Reset");
		Run.Wait(3);
		Assert.DoesNotContain("panel bg_Tutorial", Run.Look());
		Assert.Null(Host.Find("TutorialArea0"));
		Assert.DoesNotContain("analytics: design Tutorial:Start", Run.Since(from));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J10_OfferClosesOnNoOrLeavingAndYesStartsTheChallenge()
	{
		Run.ToPlay(Trained);
		Run.Goto("ChallengeArea1");
		Run.Wait(1);
		// Area 0's offer shows its first description, since a fresh save starts at challenge 0.
		Assert.Equal("START THE CHALLENGE?", Shown("lbl_QuestHeading"));
		Assert.Equal(Constants.CHALLENGE_DESCRIPTION[0][0], Shown("lbl_QuestDescription"));
		Run.Tap("btn_No");
		Assert.DoesNotContain("QuestPickPanel", Run.Look());

		Run.Goto("CityStart");
		// The four-second wait clears the offer that was just declined before the area is entered
		// again.
		Run.Wait(4);
		Run.Goto("ChallengeArea1");
		Run.Wait(1);
		Run.Goto("CityStart");
		Run.Wait(3);
		// After leaving, the offer stays up for three seconds and is gone by 3.6 s.
		Assert.Contains("QuestPickPanel", Run.Look());
		Run.Wait(0.6f);
		Assert.DoesNotContain("QuestPickPanel", Run.Look());

		Accept("ChallengeArea1");
		// Counted from Yes, the quest does not exist at 5.5 s and exists at 7 s.
		Run.Wait(5.5f);
		Assert.Null(GameObject.FindWithTag("Quest"));
		Run.Wait(1.5f);
		Assert.NotNull(GameObject.FindWithTag("Quest"));
		string look = Run.Look();
		Assert.Contains("panel bg_Time", look);
		Assert.Contains("lbl_TimeHUD: 1:25", look);
		Assert.Contains("panel bg_Energy", look);
		Assert.Equal(Host.Find("CameraPosition1_1").transform.position, Camera.main.transform.position);
		Assert.True(Run.ArrowShown());
		Run.Wait(5);
		Assert.Contains("panel btn_Attack", Run.Look());
		Assert.NotEqual(Host.Find("CameraPosition1_1").transform.position, Camera.main.transform.position);
		// 86 s: 1:25 at once, standing through the camera cut, then two ticks.
		Assert.Equal("1:23", Shown("lbl_TimeHUD"));

		// No offer while it runs: the areas are gone.
		Assert.Null(Host.Find("ChallengeArea2"));
		Assert.DoesNotContain("QuestPickPanel", Run.Look());
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J11_EachObjectiveFinishesItsStepWithTheTablesReward()
	{
		// Each case gives the area index, the challenge index seeded into currentChallenge1, and
		// the commands fed to Do.
		var cases = new[] {
			(area: 0, challenge: 0, steps: new[] { "goto Criminal", "tap btn_Attack" }),
			(area: 1, challenge: 0, steps: new[] { "goto Bomb", "tap btn_Trigger" }),
			(area: 0, challenge: 2, steps: new[] { "goto Bag", "tap btn_Trigger", "goto Target", "tap btn_Trigger" }),
		};
		foreach (var c in cases) {
			Run.ToPlay(() => {
				Trained();
				UserPrefs.totalCoins = 500;
				UserPrefs.totalGems = 3;
				UserPrefs.currentChallenge1 = c.challenge;
			});
			StartChallenge("ChallengeArea" + (c.area + 1));
			int from = Host.Lines.Count;
			foreach (string step in c.steps) {
				Do(step);
			}
			Run.Wait(1);
			// The expected reward comes from the Constants tables, indexed [area][challenge].
			int coins = Constants.CHALLENGE_COINS[c.area][c.challenge];
			int gems = Constants.CHALLENGE_GEMS[c.area][c.challenge];
			Assert.Contains("panel QuestComplete(Clone)", Run.Look());
			Assert.Equal(coins.ToString(), Shown("lbl_Coins"));
			Assert.Equal(gems.ToString(), Shown("lbl_Gems"));
			Assert.Contains("audio: Effects playOneShot questCompletion", Run.Since(from));
			Assert.Null(GameObject.FindWithTag("Quest"));
			UserPrefs.Load();
			// The saved totals are the seeded 500 coins and 3 gems plus the table's reward.
			Assert.Equal(500 + coins, UserPrefs.totalCoins);
			Assert.Equal(3 + gems, UserPrefs.totalGems);
			Assert.Equal(Constants.CHALLENGE_SCORES[c.area][c.challenge], UserPrefs.totalScore);
			Assert.Equal(0, Host.Errors);
		}
		// The bag was area 0's last: its next one is picked at random from now on.
		Assert.True(UserPrefs.randomizeLocationChallenge[0]);
		Run.Tap("btn_Home");
		Run.Wait(0.1f);
		Run.Tap("btn_Play");
		Assert.Contains("panel PlayerSelectionMenu(Clone)", Run.Look());

		// A fresh run with an unseeded save, so its gem total starts from this single win.
		Run.ToPlay(Trained);
		StartChallenge("ChallengeArea1");
		Do("goto Criminal");
		Do("tap btn_Attack");
		Run.Wait(1);
		// Facebook opens the page and grants its gem once.
		int shared = Host.Lines.Count;
		Run.Tap("btn_Facebook");
		Run.Tap("btn_Facebook");
		// Each tap opens the page, but the total is the table's gems plus only one: the share gem
		// is granted once.
		Assert.Equal(2, Run.Since(shared).Count(l => l.StartsWith("url: http://www.facebook.com/")));
		UserPrefs.Load();
		Assert.Equal(Constants.CHALLENGE_GEMS[0][0] + 1, UserPrefs.totalGems);
		// Restart closes the result; area 0's next offer shows description [0][1], so the index
		// has advanced.
		Run.Tap("btn_Restart");
		Run.Wait(1);
		Assert.DoesNotContain("QuestComplete", Run.Look());
		Assert.Equal("100", Shown("lbl_CoinsHUD"));
		Run.Goto("ChallengeArea1");
		Run.Wait(1);
		Assert.Equal(Constants.CHALLENGE_DESCRIPTION[0][1], Shown("lbl_QuestDescription"));
		Run.Tap("btn_Yes");
		Run.Wait(12);
		Do("goto Criminal");
		Do("tap btn_Attack");
		Run.Wait(1);
		// Next also closes the result, and after another win the offer shows description [0][2].
		Run.Tap("btn_Next");
		Assert.DoesNotContain("QuestComplete", Run.Look());
		Run.Goto("CityStart");
		Run.Wait(1);
		Run.Goto("ChallengeArea1");
		Run.Wait(1);
		Assert.Equal(Constants.CHALLENGE_DESCRIPTION[0][2], Shown("lbl_QuestDescription"));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J12_TimeOutFailsRemovesTheQuestAndEverySecondFailureShowsAnAd()
	{
		Run.ToPlay(Trained);
		int from = Host.Lines.Count;
		Accept("ChallengeArea1");
		// A hundred seconds outlast the 86-second challenge clock, so it fails on time.
		Run.Wait(100);
		Assert.Equal("CHALLENGE FAILED!", Shown("lbl_QuestHeading"));
		Assert.Equal("Time Over. Better luck next time", Shown("lbl_QuestDescription"));
		Assert.Null(GameObject.FindWithTag("Quest"));
		Assert.NotNull(Host.Find("ChallengeArea2"));
		Assert.False(Run.ArrowShown());
		// The first failure shows no level-end ad and the second shows one.
		Assert.DoesNotContain("ads: level-end ad shown", Run.Since(from));
		Run.Wait(5);
		Assert.DoesNotContain("QuestPickPanel", Run.Look());

		// Leaving first lets Accept's move re-enter the area and raise the offer again.
		Run.Goto("CityStart");
		from = Host.Lines.Count;
		Accept("ChallengeArea1");
		Run.Wait(100);
		Assert.Equal("CHALLENGE FAILED!", Shown("lbl_QuestHeading"));
		Assert.Contains("ads: level-end ad shown", Run.Since(from));
		Assert.Equal(0, Host.Errors);
	}

	// The second entry into play, then the main menu: the rate popup a second later; Rate now is saved.
	[Fact]
	public void TheRatePopupComesOnTheSecondReturnToTheMenu()
	{
		Run.ToPlay(Trained);
		Run.Tap("btn_Pause");
		Run.Tap("btn_Resume");
		Run.Tap("btn_Pause");
		Run.Tap("btn_Home");
		// The rate popup is absent at 0.9 s after Home and present at 1.1 s.
		Run.Wait(0.9f);
		Assert.DoesNotContain("LevelRateUs", Run.Look());
		Run.Wait(0.2f);
		Assert.Contains("panel LevelRateUs(Clone)", Run.Look());
		Run.Tap("btn_RateNow");
		Assert.DoesNotContain("LevelRateUs", Run.Look());
		UserPrefs.Load();
		Assert.True(UserPrefs.isRatesUS);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void UpdateChallengeAdvancesTheAreasIndexThenPicksAtRandom()
	{
		Run.ToPlay(Trained);
		ChallengeManager manager = SingletonForScripts<ChallengeManager>.Instance;
		// Not running: nothing moves.
		manager.UpdateChallenge(0);
		// With no challenge running, the call leaves currentChallenge3 at 0.
		Assert.Equal(0, UserPrefs.currentChallenge3);

		HashSet<int> picks = new HashSet<int>();
		// As the offer of ChallengeArea3 leaves it.
		Variables.areaID = 2;
		// Rounds 0-3 move the index to 1..4 in order with the random flag off. From round 4 on,
		// the flag is set and each index is drawn from 0..4.
		for (int round = 0; round < 25; round++) {
			int current = UserPrefs.currentChallenge3;
			manager.HideChallenges();
			// It starts area 2's challenge at the current index, so the next UpdateChallenge call
			// has something to finish.
			manager.StartLocationChallenge(2);
			// Another objective than the running one's: nothing moves.
			manager.UpdateChallenge(current == 0 ? 1 : 0);
			Assert.Equal(current, UserPrefs.currentChallenge3);
			manager.UpdateChallenge(current);
			UserPrefs.Load();
			if (round < 4) {
				Assert.Equal(round + 1, UserPrefs.currentChallenge3);
				Assert.False(UserPrefs.randomizeLocationChallenge[2]);
			} else {
				Assert.True(UserPrefs.randomizeLocationChallenge[2]);
				Assert.InRange(UserPrefs.currentChallenge3, 0, 4);
				picks.Add(UserPrefs.currentChallenge3);
			}
			manager.ShowChallenges();
			Object.Destroy(GameObject.FindWithTag("Quest"));
			// One frame lets the destroyed quest go before the next round.
			Host.Frame();
		}
		// More than two distinct values over 21 random rounds show that the pick varies.
		Assert.True(picks.Count > 2);
		// Area 0's index and flag stay untouched by area 2's progress.
		Assert.Equal(0, UserPrefs.currentChallenge1);
		Assert.False(UserPrefs.randomizeLocationChallenge[1]);
	}

	[Fact]
	public void UpdateTutorialActsOnlyOnTheCurrentStepAndEndsAfterTheLast()
	{
		Run.ToPlay();
		ChallengeManager manager = SingletonForScripts<ChallengeManager>.Instance;
		// Before any step, a call for step 1 is ignored.
		manager.UpdateTutorial(1);
		Assert.Equal(0, Variables.selectedTutorialID);
		for (int step = 0; step < 5; step++) {
			manager.UpdateTutorial(step);
			Assert.Equal(step + 1, Variables.selectedTutorialID);
			Assert.True(Variables.isTutorialOn);
			manager.UpdateTutorial(step);
			Assert.Equal(step + 1, Variables.selectedTutorialID);
		}
		int from = Host.Lines.Count;
		// Step 5 ends the tutorial, shows the challenge areas, moves the dog to CityStart and
		// saves the finished flag.
		manager.UpdateTutorial(5);
		Assert.False(Variables.isTutorialOn);
		Assert.True(manager.challengeAreas.activeSelf);
		Assert.Equal(Host.Find("CityStart").transform.position, GameObject.FindWithTag("Player").transform.position);
		UserPrefs.Load();
		Assert.True(UserPrefs.isTutorialFinished);
		// Over: a late call does nothing.
		manager.UpdateTutorial(5);
		Assert.Single(Run.Since(from), l => l == "analytics: design Tutorial:Completed");
	}

	[Fact]
	public void ClockShowsMinutesAndSecondsAndFailsAtZero()
	{
		Run.ToPlay(Trained);
		Run.Goto("ChallengeArea2");
		Run.Wait(1);
		Run.Tap("btn_Yes");
		List<string> shown = new List<string>();
		// The 200-sample bound stops the loop if the failure never comes.
		while (Shown("lbl_QuestHeading") != "CHALLENGE FAILED!" && shown.Count < 200) {
			// With its closing frame: half a second, so each second's text is seen.
			Run.Wait(0.48f);
			shown.Add(Shown("lbl_TimeHUD"));
		}
		// A bomb gives 87 s: the first tick counts at once, 1:26 first, the seconds in two digits, 0:00 the last.
		Assert.Equal("1:26", shown.First(text => !string.IsNullOrEmpty(text)));
		Assert.Contains("1:00", shown);
		Assert.Contains("0:59", shown);
		Assert.Contains("0:05", shown);
		// The last sampled text is 0:00, and then the time panel is hidden.
		Assert.Equal("0:00", shown.Last(text => text != null));
		Assert.DoesNotContain("panel bg_Time", Run.Look());
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void EnergyBarFillsByRatioAndEmptyFails()
	{
		Run.ToPlay(Trained);
		StartChallenge("ChallengeArea1");
		EventHandler hud = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
		// 30 of 120 fills the bar to 0.25, which the dump shows as "none, 0.25".
		hud.SetPlayerEnergy(30, 120);
		Assert.Equal("none, 0.25", Shown("img_EnergyBar"));
		// Zero energy fails the challenge within 0.1 s and removes the quest and the clock.
		hud.SetPlayerEnergy(0, 120);
		Run.Wait(0.1f);
		Assert.Equal("CHALLENGE FAILED!", Shown("lbl_QuestHeading"));
		Assert.Null(GameObject.FindWithTag("Quest"));
		Assert.DoesNotContain("panel bg_Time", Run.Look());
	}
}
