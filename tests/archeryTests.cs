/*
 * Drives the game through the example host: each test builds the scene in its own temporary
 * folder, sends archeryScene.run commands and checks objects, components, PlayerPrefs and printed
 * output. printed swaps Console.Out for a StringWriter, so a test can read what sounds, ads and
 * the call command print. restart rebuilds on the same folder, so save files stay while
 * PlayerPrefs and objects start over; this is how tests check what scripts load at Start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in holds static state: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, with the rules it rests on. Each test builds the example's
/// scene on a fresh save folder and drives it with the example's commands.
/// </summary>
public class archeryTests : IDisposable {
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets an empty folder, deleted in
	/// Dispose.
	/// </summary>
	string folder = Directory.CreateTempSubdirectory ().FullName;

	public archeryTests () => archeryScene.build (folder);
	public void Dispose () => Directory.Delete (folder, true);

	void restart () => archeryScene.build (folder);

	// Runs the commands and returns what they printed.
	static string run (params string[] commands) => printed (() => Array.ForEach (commands, archeryScene.run));

	/// <summary>
	/// The console is restored in finally even if a command throws; errors are not caught here as
	/// in Main, so they fail the test.
	/// </summary>
	static string printed (Action act) {
		TextWriter console = Console.Out;
		StringWriter text = new StringWriter ();
		Console.SetOut (text);
		try {
			act ();
		} finally {
			Console.SetOut (console);
		}
		return text.ToString ();
	}

	/// <summary>
	/// Find skips inactive objects, so shown is false for hidden ones, while count includes them.
	/// </summary>
	static bool shown (string name) => GameObject.Find (name);
	static int count (string name) => SceneHost.objects.Count (o => o.name == name);
	static raycastShoot shoot => GameObject.Find ("camera").GetComponent<raycastShoot> ();
	static float fill => GameObject.Find ("timeBar").GetComponent<Image> ().fillAmount;
	static bool toggle (string name) => GameObject.Find (name).GetComponent<Toggle> ().isOn;

	[Fact]
	public void drawAndReleaseFiresAnArrowAtTheTarget () {
		Assert.Contains ("sound: arrowPul", run ("press"));
		run ("wait 0.5");
		// Half a second into the draw the bar has drained below 0.8, and the time bar and cancel
		// button are active.
		Assert.True (shown ("timeBar") && shown ("cancelBTN") && fill < 0.8f);
		Assert.True (GameObject.Find ("archer").GetComponent<Animator> ().bools ["turn"]);
		Assert.Contains ("sound: arrowReleas", run ("release"));
		Assert.Equal (GameObject.Find ("releasePos").transform.position, GameObject.Find ("arrow(Clone)").transform.position);
		Assert.False (shoot.throwBool || shown ("crosshair") || shown ("scope") || shown ("cancelBTN"));
		// The call command prints hitGameobject's result; (0, 1, 19) is where a ray straight along
		// z meets the radius-1 target at z 20.
		Assert.Equal ("target", run ("call camera hitGameobject").Trim ());
		Assert.Equal (new Vector3 (0, 1, 19), shoot.hitPosition);
	}

	[Fact]
	public void aDrawFiresOnceAndNotWhenReleasedOverUI () {
		// A second draw after a shot fires nothing; setting throwBool True re-arms it, a release
		// over UI still fires nothing, and the next draw fires.
		run ("press", "release", "press", "release");
		Assert.Equal (1, count ("arrow(Clone)"));
		run ("set camera throwBool True", "press", "release-ui");
		Assert.Equal (1, count ("arrow(Clone)"));
		run ("press", "release");
		Assert.Equal (2, count ("arrow(Clone)"));
	}

	[Fact]
	public void theTimeBarDrainsAtTwiceRealTimeAndFiresOnTimeOut () {
		run ("press", "wait 1");
		// After one second of drawing the bar is just under half full, so it empties in about two
		// seconds: the shot fires between 1.9 and 2.1 s.
		Assert.InRange (fill, 0.45f, 0.5f);
		run ("wait 0.9");
		Assert.Equal (0, count ("arrow(Clone)"));
		run ("wait 0.2");
		Assert.Equal (1, count ("arrow(Clone)"));
	}

	[Fact]
	public void aStoppedDrawFiresNothingUntilCancelFunClearsTheStop () {
		GameObject archer = GameObject.Find ("archer");
		// Turned 90° away, the archer must come back after ResetRot to exactly a whole-degree aim
		// with x from -3 to 2 and y from -2 to 1.
		archer.transform.rotation = Quaternion.Euler (0, 90, 0);
		run ("press", "wait 0.5", "call camera StopThrow True", "call camera ResetRot True", "release-ui");
		Assert.False (shown ("timeBar") || shown ("cancelEffect") || shown ("cancelBTN"));
		Assert.Contains (archer.transform.rotation, from x in Enumerable.Range (-3, 6) from y in Enumerable.Range (-2, 4) select Quaternion.Euler (x, y, 0));
		run ("call camera StopThrow True", "press");
		// While stopped, a new press leaves the bar full and the release fires nothing.
		Assert.True (fill > 0.98f);
		run ("release");
		Assert.Equal (0, count ("arrow(Clone)"));
		// CancelFun clears the stop; after a second's wait a draw fires again.
		run ("call camera StopThrow True", "call camera CancelFun True", "wait 1", "press", "release");
		Assert.Equal (1, count ("arrow(Clone)"));
	}

	[Fact]
	public void showPointShowsOnlyThatPoint () {
		run ("call camera showPoint 7");
		Assert.Equal (new [] { "point7" }, SceneHost.objects.Where (o => o.activeSelf && o.name.StartsWith ("point")).Select (o => o.name));
	}

	[Fact]
	public void theCameraTravelsTowardTheTargetAndStopsShort () {
		shoot.transform.position = new Vector3 (2, 1, 0);
		run ("set camera isCamMove True", "wait 5");
		// Starting 2 units to the side, the camera ends between z 5 and 5.05 and faces toward
		// negative x.
		Assert.InRange (shoot.transform.position.z, 5, 5.05f);
		Assert.True ((shoot.transform.rotation * new Vector3 (0, 0, 1)).x < 0);
	}

	[Fact]
	public void adsLoadAtStartAndAnswerTheirCalls () {
		// Rebuilding runs adsManager's Start, which loads the banner.
		Assert.Contains ("banner", printed (restart));
		Assert.Matches ("(?s)banner.* shown.*banner.* hidden.*interstitial.* loaded.*interstitial.* shown",
			run ("call adsManager BannerShow", "call adsManager BannerHide", "call adsManager loadFullScreeAd", "call adsManager showFullScreenAd"));
		Assert.Matches ("(?s)banner.* destroyed.*banner.* loaded", run ("call adsManager LoadBannerAd"));
	}

	[Fact]
	public void rewardDaysOpenWithTheDaysPassedUnlessTaken () {
		int today = PlayerPrefs.GetInt ("startTime");
		// The first build saved today's day number as the start day.
		Assert.Equal (DateTime.Now.Ticks / TimeSpan.TicksPerDay, today);
		// With the start two days back and day 1 taken, after restart day 1 shows taken, days 2
		// and 3 open and the rest locked.
		run ("call gameData saveStartTime " + (today - 2), "call gameData saveReward 1 0 0 0 1 0 0");
		restart ();
		string[] states = { "Taken", "Open", "Open", "Locked", "Locked", "Locked", "Locked" };
		for (int n = 1; n <= 7; n++) {
			Assert.Equal (new [] { "day" + n + states [n - 1] }, new [] { "Open", "Taken", "Locked" }.Select (s => "day" + n + s).Where (shown));
		}
		Assert.Equal (("30", "3"), (GameObject.Find ("day3Coin").GetComponent<Text> ().text, GameObject.Find ("day3Day").GetComponent<Text> ().text));
	}

	[Theory]
	[InlineData ("saveGameData 3 77 2", "loadGameData 3", "scoreScene3", 77)]
	[InlineData ("saveSessionPoint 9 2", "loadSessionPoint 2", "sesPoint2", 9)]
	[InlineData ("saveTotalPoint 500", "loadTotalPoin", "totalPoints", 500)]
	[InlineData ("saveReward 0 0 0 0 0 0 1", "loadReward", "dayRe7", 1)]
	[InlineData ("saveHigScore 42", "loadHighscore", "highScore", 42)]
	[InlineData ("saveStartTime 12", "loadStartTime", "startTime", 12)]
	[InlineData ("saveMoney 150", "loadMoney", "money", 150)]
	[InlineData ("saveScene 5", "loadScene", "saveScene", 5)]
	public void eachSaveWritesItsFileAndItsLoadFillsPlayerPrefs (string save, string load, string key, int value) {
		run ("call gameData " + save);
		// Clearing PlayerPrefs between save and load shows the value comes from the file.
		PlayerPrefs.DeleteAll ();
		run ("call gameData " + load);
		Assert.Equal (value, PlayerPrefs.GetInt (key));
	}

	[Fact]
	public void aMissingOrMalformedFileLeavesPlayerPrefs () {
		PlayerPrefs.SetInt ("money", 7);
		// First there is no money.sav, then a truncated one; neither load changes the 7.
		run ("call gameData loadMoney");
		File.WriteAllText (Path.Combine (folder, "money.sav"), "{\"moneyRat\":");
		run ("call gameData loadMoney");
		Assert.Equal (7, PlayerPrefs.GetInt ("money"));
	}

	[Fact]
	public void scopeZoomOpensOnlyAboveItsPrice () {
		// Money equal to the 2x price of 100 keeps it locked; 101 opens 2x but not 3x or 4x at 200
		// and 300.
		run ("call gameData saveMoney 100");
		restart ();
		Assert.True (shown ("scope2xLocked") && !shown ("scope2x"));
		run ("call gameData saveMoney 101");
		restart ();
		Assert.True (shown ("scope2x") && !shown ("scope2xLocked") && shown ("scope3xLocked") && shown ("scope4xLocked"));
	}

	[Fact]
	public void sessionsOpenAtTheirScene () {
		// Scene 4 opens nothing, 5 opens session 2 and 10 opens both, matching the thresholds
		// build sets.
		foreach ((int scene, bool two, bool three) in new [] { (4, false, false), (5, true, false), (10, true, true) }) {
			run ("call gameData saveScene " + scene);
			restart ();
			Assert.Equal ((two, !two, three, !three), (shown ("session2"), shown ("session2Locked"), shown ("session3"), shown ("session3Locked")));
		}
	}

	[Fact]
	public void theSkyTurnsWithTime () {
		run ("wait 2");
		// The sky's _Rotation equals the clock exactly after the frames run.
		Assert.Equal (Time.time, RenderSettings.skybox.GetFloat ("_Rotation"));
	}

	[Fact]
	public void soundAndMusicTogglesFollowTheSavedState () {
		Assert.True (toggle ("soundToggle") && toggle ("musicToggle"));
		// After one frame the toggles follow the saved flags, and PlayerPrefs store off as 2 and
		// on as 1.
		run ("call gameData saveSound False True", "wait 0.1");
		Assert.Equal ((false, true), (toggle ("soundToggle"), toggle ("musicToggle")));
		Assert.Equal ((2, 1), (PlayerPrefs.GetInt ("soundOnOff"), PlayerPrefs.GetInt ("musicOnOff")));
	}

	[Fact]
	public void aHitArrowSticksOnceInThreeSeconds () {
		GameObject target = GameObject.Find ("target");
		run ("press", "release", "hit");
		// A hit makes a still arrow parented to the target.
		Assert.Equal (target.transform, GameObject.Find ("stillArrow(Clone)").transform.parent);
		// Hits up to 2.9 s after the last stuck arrow are ignored; once 3 s have passed, one
		// sticks again.
		run ("hit", "wait 2.9", "hit");
		Assert.Equal (1, count ("stillArrow(Clone)"));
		run ("wait 0.1", "hit");
		Assert.Equal (2, count ("stillArrow(Clone)"));
		run ("wait 3");
		// A collision from an object not tagged arrow adds no still arrow, even after the wait.
		target.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("stone") });
		Assert.Equal (2, count ("stillArrow(Clone)"));
		run ("hit");
		Assert.Equal (3, count ("stillArrow(Clone)"));
	}
}
