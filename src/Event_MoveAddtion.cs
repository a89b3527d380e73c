/*
 * Shifts an object's world position by a fixed offset in one step; the one-argument form moves
 * this event's own object.
 */
using UnityEngine;

[AddComponentMenu("Cutscene/Events/Move Addtion")]
[CutsceneEventOverrideName("Move Addtion")]
public class Event_MoveAddtion : CutsceneEvent {

    [CutsceneEventExclude]
    public void MoveAddtion(Vector3 Addtion) {
        MoveAddtion(gameObject, Addtion);
    }

    public void MoveAddtion(GameObject obj, Vector3 Addtion) {
        obj.transform.position += Addtion;
    }
}
