/*
 * Drives single game calls and scenes through the simulated host, then reads back what they did. A
 * test starts a run with Run.Start or Run.ToPlay, acts by taps, keys, waits or direct calls, and
 * checks the log lines written after a remembered Host.Lines count, the screen text, object
 * positions or the prefs reloaded by UserPrefs.Load. Prefs, Variables and the singletons are
 * static, so every test that touches the game begins with its own start. All but the geometry test
 * end by requiring that the host logged no errors.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CallsTests
{
	// The test's own receivers for GameManager.AddTime and ShowTime (no scene holds the tagged objects).
	public class TimeReceiver : MonoBehaviour
	{
		/// <summary>
		/// -1 means no message has arrived yet, so the assertions can tell a delivered value from
		/// an untouched field.
		/// </summary>
		public float added = -1f;
		public int shown = -1;

		void AddTime(float time)
		{
			added = time;
		}

		/// <summary>
		/// ShowTime's value reaches this receiver through this method name, since only this method
		/// sets shown.
		/// </summary>
		void ScaledTimerText(int price)
		{
			shown = price;
		}
	}

	[Fact]
	public void J23_AnalyticsPrintsEachEventAndNoneOnAmazon()
	{
		Run.Start();
		GAManager ga = SingeltonBase<GAManager>.Instance;
		// Remembers where this step's output begins; Run.Since(from) then gives only the lines
		// logged after it.
		int from = Host.Lines.Count;
		ga.LogBusinessEvent("Store:IAP:Success", "COINS", 3);
		ga.LogDesignEvent("Tutorial:Controls:Okay");
		ga.LogErrorEvent(GA_Error.SeverityType.warning, "oops");
		Assert.Equal(new[] {
			"analytics: business Store:IAP:Success COINS 3",
			"analytics: design Tutorial:Controls:Okay",
			"analytics: error warning oops" }, Run.Since(from));

		// With the Amazon flag set, none of the three event kinds logs anything.
		UserPrefs.isAmazonBuild = true;
		from = Host.Lines.Count;
		ga.LogBusinessEvent("Store:IAP:Success", "COINS", 3);
		ga.LogDesignEvent("Tutorial:Controls:Okay");
		ga.LogErrorEvent(GA_Error.SeverityType.warning, "oops");
		Assert.Empty(Run.Since(from));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J24_GameManagerSavesCoinsAndGemsAndForwardsItsCalls()
	{
		// Seeds the save with 500 coins and 10 gems before the menu scene runs.
		Run.Start("MenuScene", () => { UserPrefs.totalCoins = 500; UserPrefs.totalGems = 10; });
		GameManager gm = SingeltonBase<GameManager>.Instance;
		gm.AddCoins(100);
		gm.SubtractCoins(30);
		gm.AddGems(2);
		// With the challenge flag on, the next AddGems also pays the challenge reward, as the
		// expected total below shows.
		Variables.challengeState = true;
		gm.AddGems(3);
		gm.SubtractGems(4);
		// The totals are scrambled so that Load has to bring them back from the save, which proves
		// each change was saved. Worked: coins 500 + 100 - 30 = 570, while coinsCollected counts
		// only the 100 added. gemsCollected counts only the 2 + 3 gems added: neither the reward
		// nor the 4 taken off changes it.
		UserPrefs.totalCoins = UserPrefs.totalGems = UserPrefs.coinsCollected = UserPrefs.gemsCollected = -1;
		UserPrefs.Load();
		Assert.Equal(570, UserPrefs.totalCoins);
		Assert.Equal(100, UserPrefs.coinsCollected);
		Assert.Equal(10 + 2 + 3 + Constants.CHALLENGE_GEMS_REWARD - 4, UserPrefs.totalGems);
		Assert.Equal(5, UserPrefs.gemsCollected);

		int from = Host.Lines.Count;
		gm.SubmitScore(12, 34);
		gm.SubmitAchievement();
		// With no player signed in, the score submission and the achievement submission each log
		// the refusal once.
		Assert.Equal(2, Run.Since(from).Count(l => l == "games: no player is signed in, nothing submitted"));

		// The tagged receivers are made here because no loaded scene holds them.
		GameObject thumb = new GameObject("Thumb") { tag = "Thumb" };
		GameObject timer = new GameObject("TimerText") { tag = "TimerText" };
		TimeReceiver thumbReceiver = thumb.AddComponent<TimeReceiver>();
		TimeReceiver timerReceiver = timer.AddComponent<TimeReceiver>();
		gm.AddTime(7.5f);
		gm.ShowTime(90);
		Assert.Equal(7.5f, thumbReceiver.added);
		Assert.Equal(90, timerReceiver.shown);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J25_WolfPickerWalksTheTappedWolfToTheFrontAndSavesIt()
	{
		Run.Start("Showcase");
		// CamViewPos marks the front slot, where the saved pick, Wolf_1, starts.
		Vector3 front = Host.Find("CamViewPos").transform.position;
		Assert.Equal(front, Host.Find("Wolf_1").transform.position);
		Run.Tap("Wolf_2");
		Run.Wait(1);
		// The first wolf walks off toward the camera; a tap during the walk is ignored.
		Assert.InRange(Host.Find("Wolf_1").transform.position.z, front.z + 0.5f, 7f);
		// This tap falls during the walk, so it changes nothing: four seconds later Wolf_3 is
		// still in its own slot.
		Run.Tap("Wolf_3");
		Run.Wait(4);
		Assert.Equal(front, Host.Find("Wolf_2").transform.position);
		Assert.Equal(Host.Find("WolfPosition1").transform.position, Host.Find("Wolf_1").transform.position);
		Assert.Equal(Host.Find("WolfPosition3").transform.position, Host.Find("Wolf_3").transform.position);
		// The smoke came up on the way back, between the respawn point and the slot.
		Assert.InRange(Host.Find("WolfSelectionSmokeEffect(Clone)").transform.position.x, -14f, -4f);
		UserPrefs.Load();
		// The wolf names count from 1 and the saved id from 0, so Wolf_2 is saved as 1.
		Assert.Equal(1, UserPrefs.playerID);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J26_CatSweepsTo210AndMeowsWhenTapped()
	{
		Run.Start("Cat");
		Run.Wait(5);
		// After five seconds the yaw has to be within half a degree below 210.
		Assert.InRange(Host.Find("Cat").transform.eulerAngles.y, 209.5f, 210f);
		int from = Host.Lines.Count;
		Run.Tap("Cat");
		Assert.Contains("audio: Effects playOneShot meow", Run.Since(from));
		Run.Wait(5);
		// Five seconds after the tap, the yaw has to be near 150.
		Assert.InRange(Host.Find("Cat").transform.eulerAngles.y, 150f, 150.5f);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J27_ShowcaseImagesFpsAndScreenshot()
	{
		Run.Start("Showcase");
		Run.Wait(1);
		string screen = Run.Look();
		// Each image line reads name, sprite name with its pixel size, then fill amount.
		Assert.Contains("img1: img1 250x200, 1", screen);
		Assert.Contains("img2: img2 256x256, 1", screen);
		Assert.Contains("img3: img3 250x200, 1", screen);
		Assert.Contains("img4: img4 64x64, 1", screen);
		// Frames last 0.02 s, so the counter shows 1 / 0.02 = 50.
		Assert.Contains("FPS: FPS = 50.00", screen);
		// The K key asks for a screenshot. A short wait lets the file appear in the run's data
		// folder.
		Run.Key("K");
		Run.Wait(0.1f);
		byte[] png = File.ReadAllBytes(Path.Combine(Run.Data, "testscreen-0.png"));
		// A PNG file starts with this signature. Bytes 16 to 19 and 20 to 23 hold the big-endian
		// width and height of its IHDR header.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Assert.Equal(Screen.width, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
		Assert.Equal(Screen.height, (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23]);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void J28_PointInTriangleAndEdgeLine()
	{
		Vector3 a = new Vector3(0, 0, 0), b = new Vector3(4, 0, 0), c = new Vector3(0, 4, 0);
		Vector3 inside = new Vector3(1, 1, 0), edge = new Vector3(2, 0, 0), outside = new Vector3(3, 3, 0);
		Assert.True(Tools.IsPointInsideTriangle(ref inside, ref a, ref b, ref c));
		// A point on an edge counts as inside.
		Assert.True(Tools.IsPointInsideTriangle(ref edge, ref a, ref b, ref c));
		Assert.False(Tools.IsPointInsideTriangle(ref outside, ref a, ref b, ref c));
		// Degenerate: three points on one line hold nothing, not even a point of that line.
		Vector3 d = new Vector3(2, 2, 0), e = new Vector3(4, 4, 0);
		Assert.False(Tools.IsPointInsideTriangle(ref inside, ref a, ref d, ref e));

		Point p0 = new Point { position = a }, p1 = new Point { position = b };
		Edge line = new Edge(p0, p1);
		// The Edge keeps the vector b - a = (4, 0, 0) that it took when it was built. Moving p1
		// afterwards does not change it.
		p1.position = c;
		Assert.Equal(new Vector3(4, 0, 0), line.line);
	}

	[Fact]
	public void J29_TutorialOkTurnsNightResumesAndShowsTheCallout()
	{
		// ToPlay leaves the game paused, with the tutorial showing.
		Run.ToPlay();
		Assert.True(Variables.isPaused);
		GameObject panel = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("uGUIMenus/QuestPickPanel"));
		// One frame passes before the panel is handed to the tutorial.
		Host.Frame();
		GameObject tutorial = GameObject.FindWithTag("Tutorial");
		tutorial.GetComponent<CancelTutorial>().setQuestPanel(panel);
		int from = Host.Lines.Count;
		// One click logs the design event and starts the rain. It also turns on the night lights,
		// unpauses the game and removes the tutorial.
		tutorial.SendMessage("OnClick");
		Host.Frame();
		Assert.Equal(new[] { "analytics: design Tutorial:Controls:Okay", "audio: RainSound play rain" }, Run.Since(from));
		Assert.True(Host.Find("NightLights").activeSelf);
		Assert.False(Variables.isPaused);
		Assert.Null(GameObject.FindWithTag("Tutorial"));
		// The panel's Camera child stays off until about three seconds: still off at 2.9 s, on by
		// 3.1 s.
		Run.Wait(2.9f);
		Assert.False(panel.transform.FindChild("Camera").gameObject.activeSelf);
		Run.Wait(0.2f);
		Assert.True(panel.transform.FindChild("Camera").gameObject.activeSelf);
		Assert.Equal(0, Host.Errors);
	}
}
