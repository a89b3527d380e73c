/*
 * Blacks out the screen with a camera on this object that renders no layers, clears to solid black
 * and draws at depth 100. ScreenBlack turns it on, and Update turns it off whenever the stored
 * value is not strictly between 0 and 1.
 */
using UnityEngine;

[ExecuteInEditMode]
[CutsceneEventOverrideName("Screen Black")]
[AddComponentMenu("Cutscene/Actions/Screen Black")]
public class Action_ScreenBlack : CutsceneAction {
	Camera blackCamera;
	float value;

	[CutsceneEventExclude]
	void Update() {

		// Trace: ScreenBlack(0.5) leaves the camera on, while ScreenBlack(0) or ScreenBlack(1)
		// switches it off within the same call.
		if (value >= 1 || value <= 0) {
			if (blackCamera) {
				blackCamera.enabled = false;
			}
		}
	}

	[CutsceneAction("Screen Black")]
	public void ScreenBlack(float value) {
		if (!gameObject.GetComponent<Camera>()) {
			blackCamera = gameObject.AddComponent<Camera>();
			blackCamera.depth = 100;
			blackCamera.cullingMask = 0;
			blackCamera.clearFlags = CameraClearFlags.SolidColor;
			blackCamera.backgroundColor = Color.black;
		} else {
			blackCamera = gameObject.GetComponent<Camera>();
			blackCamera.enabled = true;
		}
		this.value = value;
		Update();
	}
}
