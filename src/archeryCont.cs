using UnityEngine;

public class archeryCont : MonoBehaviour {
	/// <summary>
	/// Turns the archer to the aim given in degrees: x up and down, y left and right.
	/// </summary>
	public void setRotation (float x, float y) {
		transform.rotation = Quaternion.Euler (x, y, 0);
	}
}
