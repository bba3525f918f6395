/*
 * At Start, has saveData load the saved money, then copies PlayerPrefs money into currentMoney.
 */
using UnityEngine;

public class gamemanager : MonoBehaviour {
	public int currentMoney;
	private saveData gameData;

	void Start () {
		gameData = GameObject.Find ("gameData").GetComponent<saveData> ();
		gameData.loadMoney ();
		currentMoney = PlayerPrefs.GetInt ("money");
	}
}
