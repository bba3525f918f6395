/*
 * Each frame, reads the current money from gamemanager and switches each scope button between its
 * usable and greyed-out object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class scopeZoomScript : MonoBehaviour {
	public GameObject scobe2x;
	public GameObject scobe2xUnactive;
	public int Money2x;
	public GameObject scobe3x;
	public GameObject scobe3xUnactive;
	public int Money3x;
	public GameObject scobe4x;
	public GameObject scobe4xUnactive;
	public int Money4x;

	private gamemanager theManager;
	private int currentMoney;
	void Start () {
		theManager = GameObject.Find ("gameManager").GetComponent <gamemanager> ();
	}

	void Update () {
		currentMoney = theManager.currentMoney;

		// The check is strictly greater than the price, so with Money2x 100 and 100 coins the
		// greyed-out 2x object is shown.
		if (currentMoney > Money2x) {
			scobe2x.SetActive (true);
			scobe2xUnactive.SetActive (false);
		} else {
			scobe2x.SetActive (false);
			scobe2xUnactive.SetActive (true);
		}
		if (currentMoney > Money3x) {
			scobe3x.SetActive (true);
			scobe3xUnactive.SetActive (false);
		} else {
			scobe3x.SetActive (false);
			scobe3xUnactive.SetActive (true);
		}
		if (currentMoney > Money4x) {
			scobe4x.SetActive (true);
			scobe4xUnactive.SetActive (false);
		} else {
			scobe4x.SetActive (false);
			scobe4xUnactive.SetActive (true);
		}
	}
}
