/*
 * Holds this transform's local scale to the public scale field every frame, in edit mode too, so
 * the field and not the transform decides the scale. Each setter writes the field and applies it
 * at once through Update.
 */
using UnityEngine;

[AddComponentMenu("Cutscene/Actions/Set Scale")]
[CutsceneEventOverrideName("Set Scale")]
[ExecuteInEditMode]
public class Action_SetScale : CutsceneAction {

    public Vector3 scale;

    [CutsceneEventExclude]
    void Update() {
        if (transform.localScale != scale)
            transform.localScale = scale;
    }

    public void SetScale(Vector3 value) {
        scale = value;
        Update();
    }

    [CutsceneAction("Set Scale XYZ")]
    public void SetScaleXYZ(float precent) {
        // Uniform scale: 2 gives (2, 2, 2).
        scale = Vector3.one * precent;
        Update();
    }


    [CutsceneAction("Set Scale X")]
    public void SetScaleX(float value) {
        // Only x changes; y and z keep their stored values.
        scale.x = value;
        Update();
    }

    [CutsceneAction("Set Scale Y")]
    public void SetScaleY(float value) {
        scale.y = value;
        Update();
    }

    [CutsceneAction("Set Scale Z")]
    public void SetScaleZ(float value) {
        scale.z = value;
        Update();
    }
}
