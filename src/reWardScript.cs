/*
 * Shows one daily-reward slot in one of three states: claimable, already taken, or locked. Start
 * loads the saved reward flags into PlayerPrefs, fills the coin and day labels, then picks a state
 * from the menu manager's passingDay and the stored flag for dayNo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class reWardScript : MonoBehaviour {
	public GameObject activeObj;
	public GameObject unActiveOjb;
	public GameObject takenObj;

	public Text[] CoinText;
	public Text[] DayText;
	public int givenCoin;
	public int dayNo;
	int passDay;

	private mainMenuManager theMenuManager;
	private saveData gameData;
	int rewardDay;

	void Start () {
		theMenuManager = GameObject.Find ("MainMenuManger").GetComponent<mainMenuManager> ();
		gameData = GameObject.Find ("gameData").GetComponent<saveData> ();
		gameData.loadReward ();
		addText (CoinText, givenCoin);
		addText (DayText, dayNo);
		RewardActive ();
	}

	// Update is called once per frame
	void Update () {
	}
	void RewardActive(){
		// With dayNo 3, this reads key "dayRe3", which loadReward fills. A missing key reads as 0.
		rewardDay = PlayerPrefs.GetInt ("dayRe"+dayNo);
		passDay = theMenuManager.passingDay;
		print(passDay);
		// Day 3 opens once passingDay is at least 2. A flag of 0 means it can be claimed and 1
		// means it was taken. Any other flag, or an earlier day, shows the locked object.
		if (passDay>=dayNo-1 && rewardDay == 0) {
			activeObj.SetActive (true);
			takenObj.SetActive (false);
			unActiveOjb.SetActive (false);
		} else if (passDay>=dayNo-1 && rewardDay == 1) {
			activeObj.SetActive (false);
			takenObj.SetActive (true);
			unActiveOjb.SetActive (false);
		}else{
			activeObj.SetActive (false);
			takenObj.SetActive (false);
			unActiveOjb.SetActive (true);
		}
	}

	void addText (Text[] yourTxt, int yourInt){
		for (int i = 0; i < yourTxt.Length; i++) {
			yourTxt [i].text = "" + yourInt;
		}
	}
}
