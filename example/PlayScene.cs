// The start's (host's) part: the gameplay scene "PoliceDog_Sim", laid out in code as the editor would.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// Objective of each area's challenges, one letter per challenge (the contract's table):
	// a = attack the "Criminal", b = carry the "Bag" to its "Target", x = defuse the "Bomb".
	static readonly string[] PlayObjectives = { "aab", "xa", "axaab", "aa", "ba", "ax", "ax", "ab", "xb", "ab" };

	static readonly string[] PlayDecorations = { "Mirror", "piano", "linen_cabinet", "linen_cabinet1", "Settee", "MermaidBed" };
	static readonly string[] PlaySilhouettes = { "MirrorSilhoutte", "PianoSilhoutte", "LinenCabinetSilhoutte", "LinenCabinetSilhoutte1", "SetteeSilhoutte", "MermaidBedSilhoutte" };

	// The quest prefabs, [area][challenge]: assets held by the quest arrays, not loaded by path.
	static GameObject[][] playQuests;

	static void RegisterPlay()
	{
		Host.RegisterScene("PoliceDog_Sim", BuildPlay);
		RegisterPlayPrefabs();
		playQuests = new GameObject[10][];
		for (int area = 0; area < 10; area++) {
			playQuests[area] = new GameObject[PlayObjectives[area].Length];
			for (int challenge = 0; challenge < playQuests[area].Length; challenge++) {
				int a = area, c = challenge;
				playQuests[area][challenge] = Host.Asset(() => PlayQuest(a, c));
			}
		}
	}

	// Challenge area N sits at x = 100 + 10 (N - 1), z = 50; its quest spawns 10 units beyond, at z = 60.
	static float PlayAreaX(int area)
	{
		return 100 + 10 * area;
	}

	static void BuildPlay()
	{
		// Singleton managers first: the sound manager (its copy goes when the menu's one lives), then the scene's.
		SoundManagerObject();
		GameObject managerObject = Build.Obj("Manager", null, "Manager");
		PauseResume managerPause = managerObject.AddComponent<PauseResume>();
		CollectibleSpawnManager spawner = managerObject.AddComponent<CollectibleSpawnManager>();
		managerObject.AddComponent<ArrowController>();
		ChallengeManager challenges = managerObject.AddComponent<ChallengeManager>();
		CameraPositionController cameras = managerObject.AddComponent<CameraPositionController>();
		ScoreEventManager scoreEvents = managerObject.AddComponent<ScoreEventManager>();
		managerObject.AddComponent<ObjectsResetManager>();
		managerObject.AddComponent<ChallengeManagerInterface>();
		managerObject.AddComponent<NPCManager>();
		managerObject.AddComponent<RaceManager>();

		// Where the player goes once the tutorial ends: outside the boundary, away from the challenge areas.
		GameObject cityStart = Build.Obj("CityStart", null, null, 100, 0, 0);

		GameObject player = PlayPlayer(cityStart.transform);

		GameObject mainCamera = Build.Obj("Main Camera", null, "MainCamera", 0, 3, -7);
		mainCamera.transform.rotation = Quaternion.Euler(15, 0, 0);
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<SmoothFollowOld>().target = player.transform;

		Radar radar = PlayHud(scoreEvents);
		managerPause.radar = radar;

		GameObject tutorial = Build.Obj("Tutorial", null, "Tutorial");
		tutorial.AddComponent<PauseResume>().radar = radar;
		tutorial.AddComponent<CancelTutorial>();

		PlayChallenges(challenges, cameras);
		PlayTutorialAreas(challenges, cameras);
		PlayCollectibles(spawner);
		PlayDecorationProps();
		PlayNPCs();
		PlayProps();
		PlayEffects(player.transform);
	}

	static GameObject PlayPlayer(Transform startPoint)
	{
		GameObject player = Build.Obj("Player", null, "Player");
		Build.Box(player, 1, false);
		// Kinematic: the game moves it; triggers still fire against it.
		Build.Body(player, true);
		player.AddComponent<Animator>();
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.mouth = Build.Obj("Mouth", player, null, 0, 0.5f, 0.8f).transform;
		player.AddComponent<PlayerAnimationEventController>();
		player.AddComponent<PlayerPosition>().startPoint = startPoint;
		player.AddComponent<CameraDistanceController>();

		// The follow camera's pose, restored after each cut-in.
		GameObject body = Build.Obj("EmptyBody", player, null, 0, 3, -7);
		body.transform.rotation = Quaternion.Euler(15, 0, 0);

		// Civilians walk only while inside it; untagged, so no Player handler reacts to it.
		GameObject detection = Build.Obj("DetectionSphere", player);
		Build.Sphere(detection, 20, true);

		// The hint arrow floats above the dog; its first child carries the mesh and the pointer script.
		GameObject arrow = Build.Obj("Arrow", player, "AlignedArrow", 0, 2.5f, 0);
		GameObject arrowMesh = Build.Obj("ArrowMesh", arrow, null, 0, 2.5f, 0);
		arrowMesh.AddComponent<MeshRenderer>();
		arrowMesh.AddComponent<ArrowDirectionController>();
		return player;
	}

	// A HUD button with its own CanvasGroup, so it can be hidden and made untappable.
	static CanvasGroup PlayGroupButton(string name, GameObject parent, Object target, string method, float alpha)
	{
		Button button = Build.Btn(name, parent, target, method);
		CanvasGroup group = button.gameObject.AddComponent<CanvasGroup>();
		group.alpha = alpha;
		group.interactable = alpha > 0;
		group.blocksRaycasts = alpha > 0;
		return group;
	}

	static Radar PlayHud(ScoreEventManager scoreEvents)
	{
		GameObject hud = Build.Obj("Hud", null, "Hud");
		EventHandler events = hud.AddComponent<EventHandler>();

		// One button serves bag pick-up, bag drop and bomb defusing; hidden until one is in reach.
		CanvasGroup trigger = PlayGroupButton("btn_Trigger", hud, events, "OnTriggerPress", 0);
		events.triggerButtonPanel = trigger;
		events.triggerButton = trigger.GetComponent<Image>();
		events.attackButton = PlayGroupButton("btn_Attack", hud, events, "OnAttackClick", 1);
		Build.Btn("btn_Jump", hud, events, "OnJumpClick");
		Build.Btn("btn_Pause", hud, events, "OnPauseClick");
		Build.Btn("btn_Reset", hud, events, "OnResetClick");

		events.playerEnergyPanel = Build.Panel("bg_Energy", hud, null, 0);
		events.playerEnergyBar = Build.Picture("img_EnergyBar", events.playerEnergyPanel.gameObject);
		events.playerEnergyBar.fillAmount = 1;

		events.tutorialChallengePanel = Build.Panel("bg_Tutorial", hud, null, 0);
		events.tutorialDescription = Build.Label("lbl_TutorialDescription", events.tutorialChallengePanel.gameObject);

		events.coinText = Build.Label("lbl_CoinsHUD", hud, "0");
		Build.Label("lbl_GemsHUD", hud, "0", "lbl_GemsHUD");

		events.timePanel = Build.Panel("bg_Time", hud, "bg_Time", 0);
		events.timeText = Build.Label("lbl_TimeHUD", events.timePanel.gameObject, "", "lbl_TimeHUD");

		// The countdown switches the whole joystick off by its tag.
		GameObject joystick = Build.Obj("Joystick", hud, "Joystick");
		events.joystickBG = Build.Obj("JoystickBG", joystick).AddComponent<GUITexture>();
		events.joystickCursor = Build.Obj("JoystickCursor", joystick).AddComponent<GUITexture>();

		events.radarTutorialPanel = Build.Panel("bg_RadarTutorial", hud, null, 0);
		events.attackTutorialPanel = Build.Panel("bg_AttackTutorial", hud, null, 0);

		GameObject radarObject = Build.Obj("Radar", hud);
		Radar radar = radarObject.AddComponent<Radar>();
		// Blips are told apart by texture name.
		radar.blipPlayer = Build.Tex("blipPlayer", 32, 32);
		radar.blipFOV = Build.Tex("blipFOV", 32, 32);
		radar.blipQuestGivers = Build.Tex("blipQuestGivers", 32, 32);
		radar.radarBG = Build.Tex("radarBG", 180, 183);
		radar.radarXAdjustRatio = 4;
		radar.radarYAdjustRatio = 20;
		radar.radarZoom = 1;
		radar.radarMaxDistance = 200;
		events.radar = radarObject;

		// ScoreEventManager reaches the event panel by path: Hud/TopCenter/bg_Event.
		GameObject topCenter = Build.Obj("TopCenter", hud);
		scoreEvents.eventCanvasGroup = Build.Panel("bg_Event", topCenter, null, 0);
		scoreEvents.eventText = Build.Label("lbl_EventDescription", scoreEvents.eventCanvasGroup.gameObject, "", "lbl_EventDescription");

		Build.Panel("btn_Hint", hud, "btn_Hint", 0).gameObject.AddComponent<HintBtnScript>();
		return radar;
	}

	static void PlayChallenges(ChallengeManager challenges, CameraPositionController cameras)
	{
		GameObject areas = Build.Obj("ChallengeAreas");
		challenges.challengeAreas = areas;
		GameObject cameraHolder = Build.Obj("QuestCameraPositions");
		GameObject[][] quests = playQuests;
		Transform[][] poses = new Transform[10][];
		for (int area = 0; area < 10; area++) {
			float x = PlayAreaX(area);
			// Tagged so the radar shows them.
			GameObject challengeArea = Build.Obj("ChallengeArea" + (area + 1), areas, "QuestGivers", x, 0, 50);
			Build.Box(challengeArea, 4, true);
			challengeArea.AddComponent<ChallengeAreasController>();

			int count = PlayObjectives[area].Length;
			poses[area] = new Transform[count];
			for (int challenge = 0; challenge < count; challenge++) {
				// The cut-in looks from above the area down at the quest.
				GameObject pose = Build.Obj("CameraPosition" + (area + 1) + "_" + (challenge + 1), cameraHolder, null, x, 6, 52);
				pose.transform.rotation = Quaternion.Euler(30, 0, 0);
				poses[area][challenge] = pose.transform;
			}
		}
		challenges.quest1Area = quests[0];
		challenges.quest2Area = quests[1];
		challenges.quest3Area = quests[2];
		challenges.quest4Area = quests[3];
		challenges.quest5Area = quests[4];
		challenges.quest6Area = quests[5];
		challenges.quest7Area = quests[6];
		challenges.quest8Area = quests[7];
		challenges.quest9Area = quests[8];
		challenges.quest10Area = quests[9];
		cameras.quest1CameraPositions = poses[0];
		cameras.quest2CameraPositions = poses[1];
		cameras.quest3CameraPositions = poses[2];
		cameras.quest4CameraPositions = poses[3];
		cameras.quest5CameraPositions = poses[4];
		cameras.quest6CameraPositions = poses[5];
		cameras.quest7CameraPositions = poses[6];
		cameras.quest8CameraPositions = poses[7];
		cameras.quest9CameraPositions = poses[8];
		cameras.quest10CameraPositions = poses[9];
	}

	// A quest prefab: root tagged Quest 10 units beyond its area, holding the one objective the scripts finish it by.
	static GameObject PlayQuest(int area, int challenge)
	{
		float x = PlayAreaX(area);
		GameObject quest = Build.Obj("Quest" + (area + 1) + "_" + (challenge + 1), null, "Quest", x, 0, 60);
		switch (PlayObjectives[area][challenge]) {
		case 'a':
			GameObject criminal = Build.Obj("Criminal", quest, null, x, 0, 60);
			Build.Box(criminal, 2, true);
			criminal.AddComponent<ChallengeExecutionManager>();
			break;
		case 'b':
			GameObject bag = Build.Obj("Bag", quest, null, x, 0, 60);
			Build.Box(bag, 1, true);
			Build.Body(bag, false);
			bag.AddComponent<BagController>();
			// Far enough that neither the bag nor the dog at the bag touches the drop spot.
			GameObject target = Build.Obj("Target", quest, "Target", x, 0, 68);
			Build.Box(target, 4, true);
			break;
		case 'x':
			GameObject bomb = Build.Obj("Bomb", quest, null, x, 0, 60);
			Build.Box(bomb, 2, true);
			bomb.AddComponent<BombController>();
			break;
		}
		return quest;
	}

	static void PlayTutorialAreas(ChallengeManager challenges, CameraPositionController cameras)
	{
		// The boundary is centred on the player's start; leaving it ends the tutorial.
		GameObject boundary = Build.Obj("TrainingBoundary");
		Build.Box(boundary, 60, true);
		boundary.AddComponent<TrainingBoundaryController>();

		// Off until the tutorial reaches their step, 5 apart and 10 from the start.
		challenges.tutorialAreas = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			GameObject tutorialArea = Build.Obj("TutorialArea" + i, boundary, null, -10 + 5 * i, 0, 10);
			Build.Box(tutorialArea, 2, true);
			tutorialArea.AddComponent<MeshRenderer>();
			tutorialArea.AddComponent<TutorialAreaController>();
			tutorialArea.SetActive(false);
			challenges.tutorialAreas[i] = tutorialArea;
		}

		// The thief camera of step 0 looks over the training ground.
		GameObject tutorialPose = Build.Obj("TutorialCameraPosition", null, null, 0, 8, -4);
		tutorialPose.transform.rotation = Quaternion.Euler(30, 0, 0);
		cameras.tutorialCameraPosition = tutorialPose.transform;
	}

	// A pickup starts hidden: its collider off and its meshes unseen until the spawn manager shows it.
	static T PlayCollectible<T>(string name, int index, bool coin) where T : Collectible
	{
		float x = -100 + 5 * (index % 8);
		float z = -100 + 5 * (index / 8);
		GameObject pickup = Build.Obj(name, null, null, x, 0.5f, z);
		Build.Sphere(pickup, 0.5f, true).enabled = false;
		if (coin) {
			Build.Obj("pCylinder1", pickup, null, x, 0.5f, z).AddComponent<MeshRenderer>().enabled = false;
			Build.Obj("pPlane1", pickup, null, x, 0.5f, z).AddComponent<MeshRenderer>().enabled = false;
		}
		else {
			pickup.AddComponent<MeshRenderer>().enabled = false;
		}
		return pickup.AddComponent<T>();
	}

	static void PlayCollectibles(CollectibleSpawnManager spawner)
	{
		int index = 0;
		spawner.coinsBronze = new GameObject[12];
		for (int i = 0; i < 12; i++) {
			spawner.coinsBronze[i] = PlayCollectible<CoinLevel1>("CoinBronze" + (i + 1), index++, true).gameObject;
		}
		spawner.coinsGold = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			spawner.coinsGold[i] = PlayCollectible<CoinLevel2>("CoinGold" + (i + 1), index++, true).gameObject;
		}
		spawner.coinsPlatinum = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			spawner.coinsPlatinum[i] = PlayCollectible<CoinLevel3>("CoinPlatinum" + (i + 1), index++, true).gameObject;
		}
		spawner.gems = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			spawner.gems[i] = PlayCollectible<Gem>("Gem" + (i + 1), index++, false).gameObject;
		}
	}

	// Props lie about the city at z = 60; their home spots and silhouettes are at z = 90.
	static void PlayDecorationProps()
	{
		GameObject home = Build.Obj("Home");
		for (int i = 0; i < PlayDecorations.Length; i++) {
			float x = -60 + 6 * i;
			GameObject spot = Build.Obj("HOME_" + PlayDecorations[i], home, null, x, 0, 90);
			Build.Obj(PlaySilhouettes[i], home, null, x, 0, 90);

			GameObject prop = Build.Obj(PlayDecorations[i], null, null, x, 0, 60);
			Build.Box(prop, 2, true);
			Build.Obj("Sparkle", prop, null, x, 1, 60);
			prop.AddComponent<DecorationController>().positionInHome = spot.transform;
		}
	}

	// Waypoints just ahead of a civilian: it walks 0.01 a second, so they are hundredths apart.
	static Transform[] PlayWayPoints(string name, Vector3 from, bool triggers)
	{
		GameObject path = Build.Obj(name + "Path");
		float[] gaps = { 0.02f, 0.05f, 0.08f };
		Transform[] points = new Transform[gaps.Length];
		for (int i = 0; i < gaps.Length; i++) {
			// Beyond the civilian's sphere (radius 0.5) by the gap, the point's box 0.01 wide.
			GameObject point = Build.Obj("WayPoint" + (i + 1), path, null, from.x, from.y, from.z + 0.5f + gaps[i] + 0.005f);
			if (triggers) {
				Build.Box(point, 0.01f, true);
			}
			points[i] = point.transform;
		}
		return points;
	}

	static void PlayNPCs()
	{
		// Within the detection sphere (20) of the start, facing +z toward their waypoints.
		Vector3[] civilians = { new Vector3(-12, 0, -5), new Vector3(-8, 0, -12) };
		for (int i = 0; i < civilians.Length; i++) {
			string name = "Civilian" + (i + 1);
			GameObject civilian = Build.Obj(name, null, null, civilians[i].x, civilians[i].y, civilians[i].z);
			civilian.AddComponent<Animator>();
			Build.Body(civilian, false);
			Build.Sphere(civilian, 0.5f, false);
			civilian.AddComponent<CivilianController>().wayPoints = PlayWayPoints(name, civilians[i], true);
		}

		GameObject idle = Build.Obj("CivilianIdle1", null, null, 12, 0, -10);
		idle.AddComponent<Animator>();
		Build.Body(idle, true);
		Build.Sphere(idle, 0.5f, false);
		idle.AddComponent<CivilianIdleController>();

		// No collider: NPCManager wakes only what its sphere finds, and the enemy is set up by its caller.
		GameObject enemy = Build.Obj("Enemy1", null, null, -20, 0, 20);
		enemy.AddComponent<Animator>();
		Build.Body(enemy, true);
		enemy.AddComponent<NPCEnemy>().wayPoints = PlayWayPoints("Enemy1", new Vector3(-20, 0, 20), false);
	}

	static void PlayProps()
	{
		// 801..808 stand in a row at z = -60; 802-804 are solid so the dog's contact reaches OnCollisionEnter.
		for (int i = 0; i < 8; i++) {
			string name = (801 + i).ToString();
			float x = 60 + 5 * i;
			GameObject prop = Build.Obj(name, null, null, x, 0, -60);
			PropController controller = prop.AddComponent<PropController>();
			bool effect = name == "802" || name == "803" || name == "804";
			Build.Box(prop, 1, !effect);
			if (name == "802") {
				controller.hydrantEffect = PlayEffectChild("HydrantEffect", prop);
			}
			else if (name == "803") {
				controller.letterboxEffect = PlayEffectChild("LetterboxEffect", prop);
			}
			else if (name == "804") {
				controller.dbEffect = PlayEffectChild("DBEffect", prop);
			}
		}

		GameObject vase = Build.Obj("Vase", null, null, 60, 0, -70);
		Build.Box(vase, 1, false);
		Build.Body(vase, false);
		vase.AddComponent<ConstantForce>();
		vase.AddComponent<ShatterTool>();
		vase.AddComponent<ShatterScatterScript>();
	}

	static GameObject PlayEffectChild(string name, GameObject parent)
	{
		Vector3 at = parent.transform.position;
		GameObject effect = Build.Obj(name, parent, null, at.x, at.y + 1, at.z);
		effect.AddComponent<ParticleSystem>();
		effect.SetActive(false);
		return effect;
	}

	static void PlayEffects(Transform player)
	{
		Build.Obj("ExclamationMark", null, null, PlayAreaX(0), 4, 50).AddComponent<ExclamationMarkController>();
		Build.Obj("RotatingGlow", null, null, 0, 1, 20).AddComponent<RotateEffect>();
		GameObject fading = Build.Obj("FadingText", null, null, 0, 2, 25);
		fading.AddComponent<MeshRenderer>();
		fading.AddComponent<fadeOutText>();

		// The rain follows the dog; its particles come on with the night.
		GameObject rain = Build.Obj("Rain", null, null, 0, 10, 3);
		rain.AddComponent<RainPositionController>();
		GameObject rainEffect = Build.Obj("RainEffect", rain, null, 0, 10, 3);
		rainEffect.SetActive(false);
		GameObject nightLights = Build.Obj("NightLights", null, null, 0, 5, 0);
		nightLights.SetActive(false);
		GameObject dayNight = Build.Obj("DayNightManager", null, "DayNightManager");
		dayNight.AddComponent<DayNightController>().nightObjects = new GameObject[] { nightLights, rainEffect };

		GameObject policeCar = Build.Obj("PoliceCar", null, null, 130, 0, -20);
		Build.Source(policeCar, Build.Clip("police_siren"));
		policeCar.AddComponent<PoliceCarController>();

		// cam flies to second_player and back.
		GameObject secondPlayer = Build.Obj("SecondPlayer", null, null, 0, 2, 30);
		GameObject cameraFly = Build.Obj("CameraFly", null, null, 0, 5, -10);
		cam fly = cameraFly.AddComponent<cam>();
		fly.Player = player;
		fly.second_player = secondPlayer.transform;
	}
}
