/*
 * Pauses or resumes one named animation state on every listed Animation by setting its speed to 0
 * or 1.
 */
using UnityEngine;

[CutsceneEventOverrideName("Play&Pause Anim")]
[AddComponentMenu("Cutscene/Events/Play&Pause Anim")]
public class Event_PlayOrPauseAnim : CutsceneEvent {
    public Animation[] animations;

    [CutsceneEventExclude]
    void Start() {
    }

    public void AnimPause(string animName,bool play) {
           
            if (play){
                foreach (var anim in animations){
                    // Resuming always sets speed 1, so a different speed set elsewhere is lost.
                    anim[animName].speed = 1;
                }
            }else{
                foreach (var anim in animations){
                    anim[animName].speed = 0;
                }
            }
    }
}
