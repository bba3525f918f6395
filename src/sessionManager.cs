/*
 * Loads the saved scene progress, then shows each session as unlocked or locked. Only one object
 * of each pair is switched on, and neither is switched off here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class sessionManager : MonoBehaviour {
	public GameObject ses2Unlock;
	public GameObject ses2lock;
	public GameObject ses3Unlock;
	public GameObject ses3lock;

	public int ses2unlockScene;
	public int ses3unlockScene;
	public saveData gameData;
	// Use this for initialization
	void Start () {
		// Loading first makes sure "saveScene" reflects the saved file before it is compared.
		gameData.loadScene ();
		if (PlayerPrefs.GetInt ("saveScene") >= ses2unlockScene) {
			ses2Unlock.SetActive (true);
		} else {
			ses2lock.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("saveScene") >= ses3unlockScene) {
			ses3Unlock.SetActive (true);
		} else {
			ses3lock.SetActive (true);
		}
	}

}
