using UnityEngine;

[AddComponentMenu("Cutscene/Events/Camera Shake")]
[CutsceneEventOverrideName("Camera Shake")]
public class Event_CameraShake : CutsceneEvent {

    [CutsceneEventExclude]
    public void CameraShakes(float time, bool useBlur) {
        // The time argument is ignored. Duration 2 and strength 0.1 are fixed values passed on
        // every call.
        CameraShake.SetShake(gameObject,2f,true,0.1f,useBlur);
    }

    /// <summary>
    /// Shakes the given camera object rather than the one holding this event.
    /// </summary>
    public void CameraShakes(GameObject targer_camera, float time, bool useBlur) {
        CameraShake.SetShake(targer_camera, 2f, true, 0.1f, useBlur);
    }
}
