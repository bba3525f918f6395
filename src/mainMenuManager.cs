using UnityEngine;
using System;

public class mainMenuManager : MonoBehaviour {
	public int passingDay;
	private saveData gameData;

	/// <summary>
	/// Set in Awake so that every reWardScript reads it in its Start. A day number is whole days; the
	/// first start saves today as the start day.
	/// </summary>
	void Awake () {
		gameData = GameObject.Find ("gameData").GetComponent<saveData> ();
		int today = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerDay);
		gameData.loadStartTime ();
		if (PlayerPrefs.GetInt ("startTime") == 0) {
			gameData.saveStartTime (today);
			gameData.loadStartTime ();
		}
		passingDay = today - PlayerPrefs.GetInt ("startTime");
	}
}
