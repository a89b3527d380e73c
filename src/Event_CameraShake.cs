using UnityEngine;

[AddComponentMenu("Cutscene/Events/Camera Shake")]
[CutsceneEventOverrideName("Camera Shake")]
public class Event_CameraShake : CutsceneEvent {

    [CutsceneEventExclude]
    public void CameraShakes(float time, bool useBlur) {
        // The shake lasts the given time. Strength 0.1 is a fixed value passed on every call.
        CameraShake.SetShake(gameObject,time,true,0.1f,useBlur);
    }

    /// <summary>
    /// Shakes the given camera object rather than the one holding this event.
    /// </summary>
    public void CameraShakes(GameObject targer_camera, float time, bool useBlur) {
        CameraShake.SetShake(targer_camera, time, true, 0.1f, useBlur);
    }
}
