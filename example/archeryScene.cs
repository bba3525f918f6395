/*
 * Builds the game's scene outside Unity's player, then turns each line of standard input into
 * frames or reflective calls on its components. build resets the static scene list, PlayerPrefs,
 * clock and touch, so it can run again on the same folder to act as a restart. It ends with one
 * frame, so every Awake and Start has run before the first command. In run, a command sets Input
 * or EventSystem first and only then runs a frame, so the scripts' Update sees the new touch.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start. It does the host's part, as Unity would from the scene: builds the scene's objects, runs
/// the frames and takes typed commands, one a line, from standard input.
/// </summary>
public static class archeryScene {
	/// <summary>
	/// Every frame the host runs advances Time.time by this sixtieth of a second.
	/// </summary>
	const float frameTime = 1f / 60;

	public static void Main (string[] args) {
		// With no argument, saves go to a folder named save under the working directory.
		build (args.Length > 0 ? args [0] : "save");
		string line;
		// Runs until standard input ends; a failing command is reported and the loop goes on.
		while ((line = Console.ReadLine ()) != null) {
			try {
				run (line);
			} catch (Exception e) {
				// A method invoked by reflection has its exception wrapped, so the inner one
				// carries the script's own message.
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	/// <summary>
	/// A fresh scene and PlayerPrefs, saving to saveFolder. The first frame runs every Awake and Start.
	/// </summary>
	public static void build (string saveFolder) {
		// CreateDirectory also returns a folder that already exists, so a rebuild on the same
		// folder keeps the files saved there.
		Application.persistentDataPath = Directory.CreateDirectory (saveFolder).FullName;
		// SceneHost's awake and started sets are not cleared, but every component made below is a
		// new instance, so each gets Awake and Start again.
		SceneHost.objects.Clear ();
		PlayerPrefs.DeleteAll ();
		Time.time = 0;
		Input.held = false;

		// Objects join SceneHost.objects in this order, and RunFrame calls each phase in list
		// order.
		saveData gameData = add<saveData> ("gameData");
		add<admobAds> ("adsManager");
		// audioManager.Play finds a sound by its object's name, so these names are the ones
		// callers must pass.
		add<audioManager> ("AudioManager").sounds = new [] { add<AudioSource> ("arrowPul"), add<AudioSource> ("arrowReleas") };
		add<gamemanager> ("gameManager");
		add<mainMenuManager> ("MainMenuManger");

		archeryCont archer = add<archeryCont> ("archer");
		archer.gameObject.AddComponent<Animator> ();
		raycastShoot shoot = add<raycastShoot> ("camera");
		shoot.gameObject.AddComponent<Camera> ();
		// Transform here keeps one position with no local offset, so the camera's position is set
		// directly and the parent link does not move it.
		shoot.transform.parent = archer.transform;
		shoot.transform.position = new Vector3 (0, 1, 0);
		shoot.MaxHangtime = 4;
		shoot.theCont = archer;
		shoot.crosshAir = new GameObject ("crosshair");
		shoot.scopeObj = new GameObject ("scope");
		shoot.numberObj = Enumerable.Range (0, 11).Select (i => new GameObject ("point" + i)).ToArray ();
		shoot.timeBar = add<Image> ("timeBar");
		shoot.cancelBTN = add<Image> ("cancelBTN");
		shoot.cancelEffect = add<Image> ("cancelEffect");
		shoot.releasePos = new GameObject ("releasePos").transform;
		shoot.releasePos.position = new Vector3 (0, 1, 1);
		// Out of the scene, the arrow prefab is never found by name or counted; its tag is copied
		// to every clone, which is how the hit command finds the newest arrow.
		shoot.theArrow = prefab ("arrow");
		shoot.theArrow.tag = "arrow";
		shoot.targetMidlePointObj = new GameObject ("targetMiddle");
		shoot.targetMidlePointObj.transform.position = new Vector3 (0, 1, 10);

		// A radius-1 sphere at z 20 straight ahead of the camera at (0, 1, 0): a ray along z
		// enters it at (0, 1, 19).
		GameObject target = new GameObject ("target");
		target.transform.position = new Vector3 (0, 1, 20);
		target.AddComponent<SphereCollider> ().radius = 1;
		target.AddComponent<Rigidbody> ();
		target.AddComponent<spawnArray> ().stillArray = prefab ("stillArrow");

		for (int n = 1; n <= 7; n++) {
			reWardScript day = add<reWardScript> ("day" + n);
			day.dayNo = n;
			// Day n pays 10 × n coins, so day 3 shows 30.
			day.givenCoin = 10 * n;
			day.activeObj = new GameObject ("day" + n + "Open");
			day.takenObj = new GameObject ("day" + n + "Taken");
			day.unActiveOjb = new GameObject ("day" + n + "Locked");
			day.CoinText = new [] { add<Text> ("day" + n + "Coin") };
			day.DayText = new [] { add<Text> ("day" + n + "Day") };
		}

		scopeZoomScript zoom = add<scopeZoomScript> ("scopeZoom");
		zoom.Money2x = 100;
		zoom.Money3x = 200;
		zoom.Money4x = 300;
		zoom.scobe2x = new GameObject ("scope2x");
		zoom.scobe2xUnactive = new GameObject ("scope2xLocked");
		zoom.scobe3x = new GameObject ("scope3x");
		zoom.scobe3xUnactive = new GameObject ("scope3xLocked");
		zoom.scobe4x = new GameObject ("scope4x");
		zoom.scobe4xUnactive = new GameObject ("scope4xLocked");

		sessionManager sessions = add<sessionManager> ("sessions");
		sessions.ses2unlockScene = 5;
		sessions.ses3unlockScene = 10;
		sessions.gameData = gameData;
		// Session objects start inactive, so Find misses them until sessionManager shows one.
		sessions.ses2Unlock = inactive ("session2");
		sessions.ses2lock = inactive ("session2Locked");
		sessions.ses3Unlock = inactive ("session3");
		sessions.ses3lock = inactive ("session3Locked");

		soundNmusic sound = add<soundNmusic> ("soundMenu");
		sound.soundToggle = new [] { add<Toggle> ("soundToggle") };
		sound.musicToggle = new [] { add<Toggle> ("musicToggle") };
		add<skyRot> ("sky");
		RenderSettings.skybox = new Material ();

		// Awake for all, then Start for all, then Update, with Time.time at one sixtieth.
		SceneHost.RunFrame (frameTime);
	}

	public static void run (string line) {
		// A blank line gives an empty array, so FirstOrDefault is null and case null does nothing.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		Component c;
		switch (w.FirstOrDefault ()) {
		case "press":
			// down lasts this one frame, since RunFrame clears it; held stays true until a
			// release.
			Input.down = Input.held = true;
			EventSystem.current.overUI = false;
			SceneHost.RunFrame (frameTime);
			break;
		case "release":
		case "release-ui":
			Input.held = false;
			Input.up = true;
			EventSystem.current.overUI = w [0] == "release-ui";
			SceneHost.RunFrame (frameTime);
			break;
		case "wait":
			// Frames run until the clock passes the end: from 0.0167 s, wait 0.5 runs about 31
			// frames and stops just past 0.5167 s.
			float end = Time.time + float.Parse (w [1], CultureInfo.InvariantCulture);
			while (Time.time <= end) SceneHost.RunFrame (frameTime);
			break;
		case "hit":
			// The newest object tagged arrow is the latest clone; it is moved to the camera's last
			// hit point and handed to the target as a collision. With no arrow fired, arrow is
			// null and the command fails.
			GameObject arrow = SceneHost.objects.FindLast (o => o.tag == "arrow");
			arrow.transform.position = GameObject.Find ("camera").GetComponent<raycastShoot> ().hitPosition;
			GameObject.Find ("target").SendMessage ("OnCollisionEnter", new Collision { gameObject = arrow });
			break;
		case "call":
			// Takes the first component with a public method of that name; each later word is
			// converted to the matching parameter's type, so call gameData saveMoney 150 passes
			// the int 150. A void method returns null and prints nothing.
			c = GameObject.Find (w [1]).components.First (k => k.GetType ().GetMethod (w [2]) != null);
			MethodInfo method = c.GetType ().GetMethod (w [2]);
			object result = method.Invoke (c, method.GetParameters ().Select ((p, i) => value (w [3 + i], p.ParameterType)).ToArray ());
			if (result != null) Console.WriteLine (result);
			break;
		case "set":
			// Converts the word to the field's type, so set camera throwBool True stores the bool
			// true.
			c = GameObject.Find (w [1]).components.First (k => k.GetType ().GetField (w [2]) != null);
			FieldInfo field = c.GetType ().GetField (w [2]);
			field.SetValue (c, value (w [3], field.FieldType));
			break;
		case "show":
			foreach (GameObject o in SceneHost.objects.Where (o => o.activeSelf)) {
				Console.WriteLine (o.name + ": " + string.Join (" | ", o.components));
			}
			Console.WriteLine ("skybox: " + RenderSettings.skybox);
			Console.WriteLine ("PlayerPrefs: " + string.Join (" ", PlayerPrefs.ints));
			break;
		case null:
			break;
		default:
			Console.WriteLine ("unknown command: " + w [0]);
			break;
		}
	}

	static T add<T> (string name) where T : Component, new () => new GameObject (name).AddComponent<T> ();
	/// <summary>
	/// Invariant culture, so 0.5 and True parse the same whatever the system culture.
	/// </summary>
	static object value (string text, Type type) => Convert.ChangeType (text, type, CultureInfo.InvariantCulture);

	static GameObject inactive (string name) {
		GameObject o = new GameObject (name);
		// Still in the scene list, but Find and RunFrame skip it.
		o.SetActive (false);
		return o;
	}

	// A prefab stays out of the scene, as Unity keeps it in the assets.
	static GameObject prefab (string name) {
		GameObject o = new GameObject (name);
		// The constructor adds every new object to the scene, so the prefab is taken out at once.
		SceneHost.objects.Remove (o);
		return o;
	}
}
