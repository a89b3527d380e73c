/*
 * Tweens an object, this one by default, to the target's position with iTween over time seconds;
 * the position is read once, at the call.
 */
using UnityEngine;

[AddComponentMenu("Cutscene/Events/Move To")]
[CutsceneEventOverrideName("Move To")]
public class Event_MoveTo : CutsceneEvent {

    [CutsceneEventExclude]
    public void MoveTo(GameObject target, float time) {
        MoveTo(gameObject,target,time);
    }

    public void MoveTo(GameObject origon ,GameObject target, float time) {
        iTween.MoveTo(origon, target.transform.position, time);
    }
}
