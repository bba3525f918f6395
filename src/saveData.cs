/*
 * Persists groups of player values as separate JSON files under Application.persistentDataPath.
 * Each file holds one PlayerData with only that group's fields set. Each save method recreates its
 * file. Each load method copies the stored values into PlayerPrefs keys, so callers run a load and
 * then read PlayerPrefs. When a file is missing or its text cannot be parsed, a load returns
 * without touching PlayerPrefs, and earlier values remain.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class saveData : MonoBehaviour {
	private int highScoreRat;
	private int moneyRat;
	private int sceneRat;
	private int scoreRat;
	private int medalRat;
	private int FirstStartTime;
	private int dayRe1;
	private int dayRe2;
	private int dayRe3;
	private int dayRe4;
	private int dayRe5;
	private int dayRe6;
	private int dayRe7;
	private int sessionPoint;
	private int totalPoints;

	private bool isSoundOn;
	private bool isMusicOn;


	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Serialises the whole object, so fields this save did not set are written as 0 or false. The
	/// flush pushes the text into the stream before the caller closes the file.
	/// </summary>
	void writeData(FileStream file, PlayerData data){
		StreamWriter writer = new StreamWriter (file);
		writer.Write (JsonUtility.ToJson (data));
		writer.Flush ();
	}
	/// <summary>
	/// JsonUtility throws ArgumentException on malformed text. That case becomes null, and every
	/// load method returns early on it.
	/// </summary>
	PlayerData readData(FileStream file){
		StreamReader reader = new StreamReader (file);
		try {
			return JsonUtility.FromJson<PlayerData> (reader.ReadToEnd ());
		} catch (System.ArgumentException) {
			return null;
		}
	}

	public void saveGameData(int sceneNo, int score, int medalNo){
		// For sceneNo 3 this writes "scene_3.sav", replacing any earlier content.
		FileStream file = File.Create(Application.persistentDataPath + "/scene_"+sceneNo+".sav");


		PlayerData data = new PlayerData ();
		data.scoreRat = score;
		data.medalRat = medalNo;
		writeData (file, data);
		file.Close ();

	}
	public void loadGameData(int sceneNo){
		if (File.Exists (Application.persistentDataPath + "/scene_"+sceneNo+".sav")) {
			FileStream file = File.Open (Application.persistentDataPath +  "/scene_"+sceneNo+".sav", FileMode.Open);
			PlayerData data = readData (file);
			file.Close ();
			if (data == null) return;

			// Keys carry the scene number, so scene 3 fills "scoreScene3" and "medalScene3".
			PlayerPrefs.SetInt ("scoreScene"+sceneNo, data.scoreRat);
			PlayerPrefs.SetInt ("medalScene"+sceneNo, data.medalRat);
		}
	}

	public void saveSessionPoint(int point, int sessionNo){
		// Each session number has its own file, for example "session_2.sav", which loads into key
		// "sesPoint2".
		FileStream file = File.Create(Application.persistentDataPath + "/session_"+sessionNo+".sav");


		PlayerData data = new PlayerData ();
		data.sessionPoint = point;
		writeData (file, data);
		file.Close ();
	}
	public void loadSessionPoint(int sessionNo){
		if (File.Exists (Application.persistentDataPath + "/session_"+sessionNo+".sav")) {
			FileStream file = File.Open (Application.persistentDataPath +  "/session_"+sessionNo+".sav", FileMode.Open);
			PlayerData data = readData (file);
			file.Close ();
			if (data == null) return;

			PlayerPrefs.SetInt ("sesPoint"+sessionNo, data.sessionPoint);
		}
	}



	public void saveTotalPoint(int points){
		FileStream file = File.Create(Application.persistentDataPath + "/totalpoints.sav");


		PlayerData data = new PlayerData ();
		data.totalPoints = points;
		writeData (file, data);
		file.Close ();
	}
	public void loadTotalPoin(){
		if (File.Exists (Application.persistentDataPath + "/totalpoints.sav")) {
			FileStream file = File.Open (Application.persistentDataPath +  "/totalpoints.sav", FileMode.Open);
			PlayerData data = readData (file);
			file.Close ();
			if (data == null) return;

			PlayerPrefs.SetInt ("totalPoints", data.totalPoints);
		}
	}



	/// <summary>
	/// Stores seven day flags together. loadReward maps them to keys "dayRe1" through "dayRe7",
	/// which reWardScript reads.
	/// </summary>
	public void saveReward(int day1, int day2, int day3, int day4, int day5, int day6, int day7){
		FileStream file = File.Create(Application.persistentDataPath + "/reward.sav");


		PlayerData data = new PlayerData ();
		data.dayRe1 = day1;
		data.dayRe2 = day2;
		data.dayRe3 = day3;
		data.dayRe4 = day4;
		data.dayRe5 = day5;
		data.dayRe6 = day6;
		data.dayRe7 = day7;
		writeData (file, data);
		file.Close ();
	}
	public void loadReward(){
		if (File.Exists (Application.persistentDataPath + "/reward.sav")) {
			FileStream file = File.Open (Application.persistentDataPath +  "/reward.sav", FileMode.Open);
			PlayerData data = readData (file);
			file.Close ();
			if (data == null) return;

			PlayerPrefs.SetInt ("dayRe1", data.dayRe1);
			PlayerPrefs.SetInt ("dayRe2", data.dayRe2);
			PlayerPrefs.SetInt ("dayRe3", data.dayRe3);
			PlayerPrefs.SetInt ("dayRe4", data.dayRe4);
			PlayerPrefs.SetInt ("dayRe5", data.dayRe5);
			PlayerPrefs.SetInt ("dayRe6", data.dayRe6);
			PlayerPrefs.SetInt ("dayRe7", data.dayRe7);
		}
	}



	public void saveHigScore(int highScore){
		FileStream file = File.Create(Application.persistentDataPath + "/highscore.sav");


		PlayerData data = new PlayerData ();
		data.highScoreRat = highScore;
		writeData (file, data);
		file.Close ();
	}
	public void loadHighscore(){
		if (File.Exists (Application.persistentDataPath + "/highscore.sav")) {
			FileStream file = File.Open (Application.persistentDataPath +  "/highscore.sav", FileMode.Open);
			PlayerData data = readData (file);
			file.Close ();
			if (data == null) return;

			PlayerPrefs.SetInt ("highScore", data.highScoreRat);
		}
	}


	public void saveStartTime(int timeRat){
		FileStream file = File.Create(Application.persistentDataPath + "/startTime.sav");


		PlayerData data = new PlayerData ();
		data.FirstStartTime = timeRat;
		writeData (file, data);
		file.Close ();
	}
	/// <summary>
	/// Copies the stored FirstStartTime value into key "startTime".
	/// </summary>
	public void loadStartTime(){
		if (File.Exists (Application.persistentDataPath + "/startTime.sav")) {
			FileStream file = File.Open (Application.persistentDataPath +  "/startTime.sav", FileMode.Open);
			PlayerData data = readData (file);
			file.Close ();
			if (data == null) return;

			PlayerPrefs.SetInt ("startTime", data.FirstStartTime);
		}
	}




	public void saveMoney(int money){
		FileStream file = File.Create(Application.persistentDataPath + "/money.sav");


		PlayerData data = new PlayerData ();
		data.moneyRat = money;
		writeData (file, data);
		file.Close ();
	}
	public void loadMoney(){
		if (File.Exists (Application.persistentDataPath + "/money.sav")) {
			FileStream file = File.Open (Application.persistentDataPath +  "/money.sav", FileMode.Open);
			PlayerData data = readData (file);
			file.Close ();
			if (data == null) return;

			PlayerPrefs.SetInt ("money", data.moneyRat);
		}
	}


	public void saveScene(int scene){
		FileStream file = File.Create(Application.persistentDataPath + "/scene.sav");


		PlayerData data = new PlayerData ();
		data.sceneRat = scene;
		writeData (file, data);
		file.Close ();
	}
	public void loadScene(){
		if (File.Exists (Application.persistentDataPath + "/scene.sav")) {
			FileStream file = File.Open (Application.persistentDataPath +  "/scene.sav", FileMode.Open);
			PlayerData data = readData (file);
			file.Close ();
			if (data == null) return;

			// sessionManager compares this "saveScene" value against its unlock thresholds.
			PlayerPrefs.SetInt ("saveScene", data.sceneRat);
		}
	}


	public void saveSound(bool sound, bool music){
		FileStream file = File.Create(Application.persistentDataPath + "/sound.sav");


		PlayerData data = new PlayerData ();
		data.isSoundOn = sound;
		data.isMusicOn = music;
		writeData (file, data);
		file.Close ();
	}
	public void loadSound(){
		if (File.Exists (Application.persistentDataPath + "/sound.sav")) {
			FileStream file = File.Open (Application.persistentDataPath +  "/sound.sav", FileMode.Open);
			PlayerData data = readData (file);
			file.Close ();
			if (data == null) return;
			// Off is stored as 2 rather than 0. A missing PlayerPrefs key reads as 0, so 2
			// separates an explicit off from a value never stored.
			if (data.isSoundOn) {
				PlayerPrefs.SetInt ("soundOnOff", 1);
			} else {
				PlayerPrefs.SetInt ("soundOnOff", 2);
			}
			if (data.isMusicOn) {
				PlayerPrefs.SetInt ("musicOnOff", 1);
			} else {
				PlayerPrefs.SetInt ("musicOnOff", 2);
			}
		}
	}
}


/// <summary>
/// The attribute lets JsonUtility serialise the public fields. Every save method writes all of
/// them.
/// </summary>
[System.Serializable]
public class PlayerData{
	public int highScoreRat;
	public int moneyRat;
	public int sceneRat;
	public int scoreRat;
	public int medalRat;
	public int FirstStartTime;
	public int dayRe1;
	public int dayRe2;
	public int dayRe3;
	public int dayRe4;
	public int dayRe5;
	public int dayRe6;
	public int dayRe7;
	public int sessionPoint;
	public int totalPoints;

	public bool isSoundOn;
	public bool isMusicOn;
}
