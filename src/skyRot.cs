using UnityEngine;

public class skyRot : MonoBehaviour {

	void Update () {
		// The skybox rotation equals elapsed seconds, so it grows steadily.
		RenderSettings.skybox.SetFloat("_Rotation", Time.time);
	}
}
