using UnityEngine;

public class audioManager : MonoBehaviour {
	public AudioSource[] sounds;

	/// <summary>
	/// Plays the sound whose object has that name. raycastShoot sends "arrowPul" and "arrowReleas".
	/// </summary>
	public void Play (string soundName) {
		foreach (AudioSource theSound in sounds) {
			if (theSound.name == soundName) {
				theSound.Play ();
			}
		}
	}
}
