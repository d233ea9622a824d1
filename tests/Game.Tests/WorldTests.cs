using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The play world (J13-J22): PoliceDog_Sim reached from the menus, the tutorial done.
public class WorldTests
{
	static void Play(System.Action save = null)
	{
		Run.ToPlay(() => { UserPrefs.isTutorialFinished = true; save?.Invoke(); });
	}

	// Pickups start hidden; the spawn manager shows some: a shown one has its collider on.
	static string[] Shown(string kind)
	{
		return Host.SceneComponents<Collectible>().Where(c => c.name.StartsWith(kind) && c.GetComponent<SphereCollider>().enabled)
			.Select(c => c.name).ToArray();
	}

	static Vector3 At(string name) => GameObject.Find(name).transform.position;

	static bool Near(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.01f;

	// The hint arrow faces the point.
	static bool ArrowAt(Vector3 point)
	{
		Transform arrow = GameObject.FindWithTag("AlignedArrow").transform;
		return Vector3.Dot(arrow.forward, (point - arrow.position).normalized) > 0.999f;
	}

	static int Blips(string texture) => GUI.Drawn.Count(d => d.Value.name == texture);

	static T OnManager<T>() => GameObject.FindWithTag("Manager").GetComponent<T>();

	static Text Clock() => GameObject.FindWithTag("lbl_TimeHUD").GetComponent<Text>();

	[Fact]
	public void J13_WalkingIntoCoinsAndGemsPaysSavesAndHidesThem()
	{
		Play();
		foreach (var (kind, coins, gems, clip, effect) in new[] { ("CoinBronze", 10, 0, "coin1", "Coin"), ("CoinGold", 25, 0, "coin2", "Coin"),
			("CoinPlatinum", 55, 0, "coin3", "Coin"), ("Gem", 55, 1, "gem", "Gem") }) {
			string name = Shown(kind)[0];
			int from = Host.Lines.Count;
			Run.Goto(name);
			Run.Wait(1);
			Assert.Contains("lbl_CoinsHUD: " + coins + "\nlbl_GemsHUD: " + gems, Run.Look());
			Assert.Contains("effect " + effect + "Effect(Clone)", Run.Look());
			Assert.Contains("audio: Effects playOneShot " + clip, Run.Since(from));
			Assert.DoesNotContain(name, Shown(kind));
			UserPrefs.Load();
			Assert.Equal((coins, gems), (UserPrefs.totalCoins, UserPrefs.totalGems));
		}
		Assert.Equal(0, Host.Errors);
	}

	// Each walk shows at most its cap (5, 3, 2, 2); the pickup that brings a kind's count to the cap walks again.
	[Fact]
	public void SpawnCapsAndRespawnCountsOfEachKind()
	{
		Play();
		Assert.Equal(new[] { 5, 3, 1, 2 }, new[] { "CoinBronze", "CoinGold", "CoinPlatinum", "Gem" }.Select(k => Shown(k).Length));

		// The start's five bronze coins: the fifth pickup walks again.
		string[] bronze = Shown("CoinBronze");
		for (int i = 0; i < 4; i++) {
			Run.Goto(bronze[i]);
		}
		Assert.Equal(new[] { bronze[4] }, Shown("CoinBronze"));
		Run.Goto(bronze[4]);
		Assert.NotEmpty(Shown("CoinBronze"));
		Assert.Equal(0, Variables.bronzeCoinsCollected);

		// As if earlier pickups had counted: one short of the count, nothing; at the count, a new walk,
		// and the count starts again.
		OnManager<CollectibleSpawnManager>().spawnPlatinumCoins();
		foreach (var (kind, count, collected) in new (string, int, System.Func<int>)[] { ("CoinGold", 3, () => Variables.goldCoinsCollected), ("CoinPlatinum", 2, () => Variables.platinumCoinsCollected), ("Gem", 2, () => Variables.gemsCollected) }) {
			string[] before = Shown(kind);
			Variables.goldCoinsCollected = Variables.platinumCoinsCollected = Variables.gemsCollected = count - 2;
			Run.Goto(before[0]);
			Assert.Equal(before.Length - 1, Shown(kind).Length);
			Run.Goto(before[1]);
			Assert.True(Shown(kind).Length > before.Length - 2, kind + " respawns at " + count);
			Assert.Equal(0, collected());
		}
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J14_ALockedPropOpensThePopupGoesHomeAndIsSaved()
	{
		Play();
		int from = Host.Lines.Count;
		Run.Goto("Mirror");
		Assert.Contains("panel DecorateHomePopup(Clone)", Run.Look());
		Assert.Contains("audio: Effects playOneShot decorationProp", Run.Since(from));
		Assert.True(Near(At("Mirror"), At("HOME_Mirror")));
		Assert.Null(GameObject.Find("Mirror/Sparkle"));
		Assert.Null(GameObject.Find("MirrorSilhoutte"));
		UserPrefs.Load();
		Assert.True((bool)UserPrefs.decorationPropsUnlockArray["Mirror"]);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void AnUnlockedDecorationStartsAtHomeAndIsNotCollectedAgain()
	{
		Play(() => UserPrefs.decorationPropsUnlockArray["piano"] = true);
		Assert.True(Near(At("piano"), At("HOME_piano")));
		Assert.Null(GameObject.Find("PianoSilhoutte"));
		Assert.NotNull(GameObject.Find("MirrorSilhoutte"));
		Run.Goto("piano");
		Assert.DoesNotContain("DecorateHomePopup", Run.Look());
		Assert.False(Near(At("Mirror"), At("HOME_Mirror")));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J15_TheArrowPointsAtTheBagThenTargetAndHidesOnSuccess()
	{
		Play(() => UserPrefs.currentChallenge1 = 2);
		Run.Goto("ChallengeArea1");
		Run.Tap("btn_Yes");
		Run.Wait(6.5f);
		// The quest cut-in holds the camera on the quest for 4 s.
		Assert.True(Near(Camera.main.transform.position, At("CameraPosition1_3")));
		Assert.True(Run.ArrowShown() && ArrowAt(At("Bag")));
		Run.Wait(4);
		Run.Goto("Bag");
		Run.Tap("btn_Trigger");
		Assert.True(Run.ArrowShown() && ArrowAt(At("Target")));
		Run.Goto("Target");
		Run.Tap("btn_Trigger");
		Assert.False(Run.ArrowShown());
		Run.Wait(1);
		Assert.Contains("panel QuestComplete(Clone)", Run.Look());
		Assert.Equal(0, Host.Errors);
	}

	// ArrowController: targets of the same name nearest first, then the next; elsewhere a clone's name matches too.
	[Fact]
	public void ArrowControllerVisitsTargetsNearestFirst()
	{
		Play();
		foreach (float z in new[] { 40f, 20f }) {
			new GameObject("Criminal").transform.position = new Vector3(0, 0, z);
		}
		ArrowController arrows = OnManager<ArrowController>();
		Variables.areaID = 0;
		Variables.selectedChallengeID = 1;
		arrows.EnableHintArrow();
		Run.Wait(0.1f);
		Assert.True(Run.ArrowShown() && ArrowAt(new Vector3(0, 0, 20)));
		arrows.UpdateArrowTarget();
		Run.Wait(0.1f);
		Assert.True(ArrowAt(new Vector3(0, 0, 40)));

		Variables.areaID = 1;
		Variables.selectedChallengeID = 0;
		new GameObject("Bomb(Clone)").transform.position = new Vector3(30, 0, 0);
		arrows.EnableHintArrow();
		Run.Wait(0.1f);
		Assert.True(ArrowAt(new Vector3(30, 0, 0)));
		arrows.HideArrow();
		Assert.False(Run.ArrowShown());
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J16_TheRadarShowsBackgroundPlayerViewAndQuestGivers()
	{
		Play();
		Assert.Equal(new[] { 1, 1, 1, 10 }, new[] { "radarBG", "blipPlayer", "blipFOV", "blipQuestGivers" }.Select(Blips));
		Assert.Equal(0, Host.Errors);
	}

	// A blip sits at its distance (scaled 240/183) and bearing from the radar's centre; beyond 200 it is not drawn.
	[Fact]
	public void TheRadarPlacesABlipByDistanceAndBearing()
	{
		Play();
		Run.Goto("CityStart");
		// ChallengeArea1, 50 ahead, is up from the centre (960 + 426.67 / 2.1, 36 + 240 / 2.1).
		Rect ahead = GUI.Drawn.First(d => d.Value.name == "blipQuestGivers").Key;
		Assert.Equal(960 + 426.667f / 2.1f, ahead.x, 1);
		Assert.Equal(36 + 240 / 2.1f - 50 * 240 / 183f, ahead.y, 1);
		// Facing east, it is on the left.
		GameObject.FindWithTag("Player").transform.rotation = Quaternion.Euler(0, 90, 0);
		Run.Wait(0.02f);
		Rect left = GUI.Drawn.First(d => d.Value.name == "blipQuestGivers").Key;
		Assert.Equal(960 + 426.667f / 2.1f - 50 * 240 / 183f, left.x, 1);
		Assert.Equal(36 + 240 / 2.1f, left.y, 1);
		// From the Mirror the areas lie 160, 170, 180, 190, 200.2 ... away.
		Run.Goto("Mirror");
		Assert.Equal(4, Blips("blipQuestGivers"));
		// Paused, the radar moves off-screen; resumed, it is back.
		PauseResume pause = OnManager<PauseResume>();
		pause.pauseGame();
		Run.Wait(0.02f);
		Assert.Equal(new[] { -1220f, -1220f }, new[] { GUI.Drawn[0].Key.x, GUI.Drawn[0].Key.y });
		pause.resumeGame();
		Run.Wait(0.02f);
		Assert.Equal(new[] { 960f, 36f }, new[] { GUI.Drawn[0].Key.x, GUI.Drawn[0].Key.y });
	}

	[Fact]
	public void J17_TheTutorialCutInComesAfter2sAndTheFollowCameraReturns4sLater()
	{
		Run.ToPlay();
		Assert.True(Near(Camera.main.transform.position, At("TutorialCameraPosition")));
		Run.Wait(4);
		Assert.True(Near(Camera.main.transform.position, new Vector3(0, 3, -Variables.cameraDistance)));
		Assert.Equal(0, Host.Errors);
	}

	// Idle the distance eases from 7 down to 6 at one unit a second; walking, back up to 7.
	[Fact]
	public void TheFollowDistanceEasesBetween7And6()
	{
		Play();
		Animator dog = GameObject.FindWithTag("Player").GetComponent<Animator>();
		Assert.InRange(Variables.cameraDistance, 5.95f, 6f);
		dog.SetBool("IsLocomotion", true);
		Run.Wait(0.5f);
		Assert.InRange(Variables.cameraDistance, 6.45f, 6.55f);
		Run.Wait(1);
		Assert.InRange(Variables.cameraDistance, 7f, 7.03f);
		dog.SetBool("IsLocomotion", false);
		Run.Wait(0.5f);
		Assert.InRange(Variables.cameraDistance, 6.45f, 6.55f);
	}

	// cam: 5 s at its start, then at second_player, pulled back 10 along z over 10 s, then from 3 behind its start to 5 ahead over 10 s.
	[Fact]
	public void CamFliesToTheSecondPlayerAndBack()
	{
		Play();
		cam fly = Object.FindObjectOfType(typeof(cam)) as cam;
		Vector3 home = fly.transform.position;
		fly.Coroutine_camera();
		Run.Wait(4.9f);
		Assert.True(Near(fly.transform.position, home));
		Run.Wait(5.2f);
		Assert.InRange(fly.transform.position.z - At("SecondPlayer").z, 4.9f, 5.3f);
		Run.Wait(5);
		Assert.InRange(fly.transform.position.z - home.z, -3.1f, -2.8f);
		Run.Wait(11);
		Assert.InRange(fly.transform.position.z - home.z, 4.9f, 5.1f);
	}

	[Fact]
	public void J18_ACivilianNearTheDogWalksItsWaypointsAndStops()
	{
		Play();
		GameObject civilian = GameObject.Find("Civilian1");
		Run.Goto("Civilian1");
		float start = civilian.transform.position.z;
		Run.Wait(10);
		Assert.True(civilian.transform.position.z > start);
		Assert.True(civilian.GetComponent<Animator>().GetBool("IsIdle"));
		Assert.True(GameObject.Find("CivilianIdle1").GetComponent<Animator>().GetBool("IsIdle"));
		Assert.Equal(0, Host.Errors);
	}

	// Nothing in the game drives the enemy: its moves run on the test's own calls, a physics step each.
	[Fact]
	public void TheEnemyWalksRunsIdlesAndDeploysOnItsCalls()
	{
		Play();
		NPCEnemy enemy = GameObject.Find("Enemy1").GetComponent<NPCEnemy>();
		Animator animator = enemy.GetComponent<Animator>();
		enemy.InitializeComponents();
		enemy.SetParameters(1f, 3f);
		float z = enemy.transform.position.z;
		enemy.Navigate();
		Run.Wait(0.02f);
		Assert.Equal(z + 0.02f, enemy.transform.position.z, 4);
		Assert.True(animator.GetBool("IsLocomotion"));
		enemy.RunAwayFromPlayer();
		Run.Wait(0.02f);
		Assert.Equal(z + 0.08f, enemy.transform.position.z, 4);
		Assert.Equal(1f, animator.GetFloat("Speed"));
		enemy.NavigateRun();
		Assert.True(animator.GetBool("IsIdle"));
		enemy.NavigateBomb();
		Assert.True(animator.GetBool("IsBoom"));
		Assert.False(animator.GetBool("IsIdle"));
		Assert.Equal(0, Host.Errors);
	}

	// The walk ends at the last point; away from the dog's sphere a civilian stands still.
	[Fact]
	public void ACivilianStopsAtItsLastWaypointAndOnlyWalksNearTheDog()
	{
		Play();
		GameObject civilian = GameObject.Find("Civilian2");
		float start = civilian.transform.position.z;
		Run.Goto("CityStart");
		Run.Wait(3);
		Assert.Equal(start, civilian.transform.position.z, 2);
		Run.Goto("Civilian2");
		Run.Wait(10);
		float front = civilian.transform.position.z + 0.5f;
		Assert.InRange(front, At("Civilian2Path/WayPoint3").z - 0.006f, At("Civilian2Path/WayPoint3").z + 0.005f);
		Run.Wait(5);
		Assert.Equal(front, civilian.transform.position.z + 0.5f, 4);
	}

	[Fact]
	public void J19_AHydrantPlaysItsEffectFor30sAndAVaseShattersForScore()
	{
		Play();
		Run.Goto("802");
		Run.Wait(1);
		Assert.Contains("effect HydrantEffect", Run.Look());
		Run.Wait(29.5f);
		Assert.DoesNotContain("effect HydrantEffect", Run.Look());
		Run.Goto("Vase");
		Assert.Null(GameObject.Find("Vase"));
		Assert.Equal(2, Host.SceneComponents<ShatterTool>().Count(s => s.name == "Vase(Clone)"));
		UserPrefs.Load();
		Assert.Equal(1, UserPrefs.totalScore);
		Run.Wait(5.2f);
		Assert.Empty(Host.SceneComponents<ShatterTool>());
		Assert.Equal(0, Host.Errors);
	}

	// The signed turn from one angle to another, in -180..180.
	static float Turn(float from, float to)
	{
		return ((to - from) % 360 + 540) % 360 - 180;
	}

	// Pickup bursts stop after 3 s and go once dead; the rain keeps over the dog; spinners turn; the text fades.
	[Fact]
	public void EffectsStopFollowSpinAndFade()
	{
		Play(() => UserPrefs.isSound = false);
		Assert.False(GameObject.Find("PoliceCar").GetComponent<AudioSource>().enabled);
		Run.Goto(Shown("CoinBronze")[0]);
		ParticleSystem burst = GameObject.Find("CoinEffect(Clone)").GetComponent<ParticleSystem>();
		Run.Wait(2.9f);
		Assert.True(burst.IsAlive());
		// Stopped at 3 s, its last particles live a second more, then it goes.
		Run.Wait(1.3f);
		Assert.False(burst);

		Vector3 dog = GameObject.FindWithTag("Player").transform.position;
		Assert.True(Near(At("Rain"), new Vector3(dog.x, 10, dog.z + 3)));
		Transform glow = GameObject.Find("RotatingGlow").transform, mark = GameObject.Find("ExclamationMark").transform;
		float markBefore = mark.eulerAngles.y, glowBefore = System.Math.Abs(Turn(0, glow.eulerAngles.z));
		Run.Wait(1);
		// 51 frames of 0.02 s: 20 and 60 degrees a second.
		Assert.Equal(20.4f, Turn(markBefore, mark.eulerAngles.y), 1);
		Assert.Equal(61.2f, System.Math.Abs(Turn(0, glow.eulerAngles.z)) - glowBefore, 1);

		Material text = GameObject.Find("FadingText").GetComponent<Renderer>().material;
		float alpha = text.color.a;
		Run.Wait(0.1f);
		Assert.True(text.color.a < alpha);
	}

	[Fact]
	public void J20_AScoreEventShowsItsTextAndHidesAfter4s()
	{
		Play();
		SingletonForScripts<ScoreEventManager>.Instance.ratRunEvent();
		Run.Wait(3.9f);
		Assert.Contains("panel bg_Event", Run.Look());
		Assert.Contains("lbl_EventDescription: <size=40><color=red>CATCH THE </color></size><size=70><color=yellow>RAT</color></size>", Run.Look());
		Run.Wait(0.2f);
		Assert.DoesNotContain("bg_Event", Run.Look());
		Assert.Equal(0, Host.Errors);
	}

	// The dance event shows once a run; HideScore hides the panel 2 s later.
	[Fact]
	public void TheDanceEventShowsOnceAndHideScoreHidesIn2s()
	{
		Play();
		ScoreEventManager events = SingletonForScripts<ScoreEventManager>.Instance;
		events.interruptDanceEvent();
		Assert.Contains(">NEW DANCER IN THE ROOM<", Run.Look());
		events.dogRaceGoEvent();
		events.interruptDanceEvent();
		Assert.Contains("lbl_EventDescription: <size=80><color=red>GO!!!!</color></size>", Run.Look());
		events.HideScore();
		Run.Wait(1.9f);
		Assert.Contains("panel bg_Event", Run.Look());
		Run.Wait(0.2f);
		Assert.DoesNotContain("bg_Event", Run.Look());
	}

	// Nothing in the game starts the race timer: the test calls setChallengeTimer (area 0, challenge 0: 86 s).
	[Fact]
	public void J21_TheRaceClockRunsWithItsHintFailsOnTimeAndRewardsOnSuccess()
	{
		Play();
		Assert.Contains("audio: Music play gamePlayBG", Host.Lines);
		RaceManager race = OnManager<RaceManager>();
		race.setChallengeTimer();
		Run.Wait(0.02f);
		Assert.Contains("panel btn_Hint", Run.Look());
		Assert.Equal("1:25", Clock().text);
		Run.Wait(86);
		Assert.Contains("lbl_QuestHeading: CHALLENGE FAILED!", Run.Look());

		race.setChallengeTimer();
		race.StopTimerOnSuccess();
		Assert.DoesNotContain("btn_Hint", Run.Look());
		Run.Wait(2);
		Assert.Contains("lbl_Coins: 100", Run.Look());
		UserPrefs.Load();
		Assert.Equal(100, UserPrefs.totalCoins);
		Assert.Equal(0, Host.Errors);
	}

	// The clock pads seconds and holds while paused; every second failure shows an ad.
	[Fact]
	public void TheRaceClockPadsHoldsWhilePausedAndEverySecondFailureShowsAnAd()
	{
		Play();
		RaceManager race = OnManager<RaceManager>();
		race.setChallengeTimer();
		Run.Wait(77);
		Assert.Equal("0:08", Clock().text);
		Variables.isPaused = true;
		Run.Wait(3);
		Assert.Equal("0:08", Clock().text);
		Variables.isPaused = false;
		for (int failure = 1; failure <= 2; failure++) {
			int from = Host.Lines.Count;
			Run.Wait(failure == 1 ? 9 : 87);
			Assert.Equal(failure == 2, Run.Since(from).Contains("ads: level-end ad shown"));
			race.setChallengeTimer();
		}
	}

	[Fact]
	public void J22_SoundStatesMuteUnmuteRainAndMusic()
	{
		Play();
		GameManager game = SingeltonBase<GameManager>.Instance;
		SoundManager sound = SingeltonBase<SoundManager>.Instance;
		int from = Host.Lines.Count;
		game.ChangeState(GameManager.SoundState.MUTESOUND);
		game.ChangeState(GameManager.SoundState.HITSOUND);
		game.ChangeState(GameManager.SoundState.UNMUTESOUND);
		game.ChangeState(GameManager.SoundState.HITSOUND);
		game.ChangeState(GameManager.SoundState.RAINSOUND);
		sound.stopRainSound();
		sound.setGameLevelSounds(GameManager.SoundState.MENUSOUND);
		sound.setGameLevelSounds(GameManager.SoundState.GAMEPLAYSOUND);
		Assert.Equal(new[] { "audio: Effects playOneShot hit (muted)", "audio: Effects playOneShot hit", "audio: RainSound play rain",
			"audio: RainSound stop rain", "audio: Music play menuBG", "audio: Music play gamePlayBG" }, Run.Since(from));
		Assert.Equal(0.3f, sound.BackgroundSoundSource.volume);
		Assert.Equal(0, Host.Errors);
	}

	// Each sound state and effect id plays its clip, the others nothing; muting music leaves effects and rain.
	[Fact]
	public void EachSoundStateAndEffectIdPlaysItsClip()
	{
		Play();
		GameManager game = SingeltonBase<GameManager>.Instance;
		SoundManager sound = SingeltonBase<SoundManager>.Instance;
		int from = Host.Lines.Count;
		foreach (GameManager.SoundState state in System.Enum.GetValues(typeof(GameManager.SoundState))) {
			game.ChangeState(state);
		}
		for (int id = 0; id < 6; id++) {
			sound.playCollectibleSound(id);
			sound.playOtherSound(id);
			sound.playHumanSound(id);
			sound.playCatSound(id);
		}
		string[] clips = Run.Since(from).Select(line => line.Substring(line.LastIndexOf(' ') + 1)).ToArray();
		Assert.Equal(new[] { "buttonClick", "questCompletion", "levelUp", "attack", "playerRun", "waterSplash", "hit", "upgrade", "thunder", "rain",
			"coin1", "challengeArea", "man", "meow", "coin2", "questCompletion", "boy", "eat", "coin3", "questFail", "girl", "gem", "enemyYell", "decorationProp" }, clips);
		game.ChangeState(GameManager.SoundState.MUTEMUSIC);
		Assert.True(sound.BackgroundSoundSource.mute && !sound.gamePlayEffectsSource.mute && !sound.rainthunderSoundSource.mute);
	}
}
