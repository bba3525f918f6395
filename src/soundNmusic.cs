/*
 * Keeps the sound and music toggles in step with the saved settings by reloading the sound file
 * into PlayerPrefs every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class soundNmusic : MonoBehaviour {
	public Toggle[] soundToggle;
	public Toggle[] musicToggle;
	private saveData gameData;
	// Use this for initialization
	void Start () {
		gameData = GameObject.Find ("gameData").GetComponent<saveData> ();
	}

	void Update () {
		gameData.loadSound ();
		// Only the stored value 2 means off. A missing key (0) or 1 turns the toggles on.
		if (PlayerPrefs.GetInt ("musicOnOff") == 2) {
			ToggleGroup (musicToggle, false);
		} else {
			ToggleGroup (musicToggle, true);
		}
		if (PlayerPrefs.GetInt ("soundOnOff") == 2) {
			ToggleGroup (soundToggle, false);
		} else {
			ToggleGroup (soundToggle, true);
		}
	}

	void ToggleGroup(Toggle[] theToggle, bool boolIs){
		for (int i = 0; i < theToggle.Length; i++) {
			theToggle [i].isOn = boolIs;
		}
	}
}
