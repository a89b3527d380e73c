/*
 * Cross-fades to a named clip on this object's Animation, set to loop or to play once; the second
 * overload also sets playback speed.
 */
using UnityEngine;

[CutsceneEventOverrideName("Play Animation")]
[AddComponentMenu("Cutscene/Events/Play Animation")]
public class Event_PlayAnimation : CutsceneEvent {

    Animation animation;
    [CutsceneEventExclude]
    void Start()
    {
        // Cached once; both methods quietly return if it is missing or the clip name is unknown.
        animation = GetComponent<Animation>();
    }
    /// <summary>
    /// A two-argument call binds to this overload, since C# prefers a method that needs no default
    /// values, so a speed set earlier through the other overload stays in effect.
    /// </summary>
    public void CrossAnimation(string animationName, bool loop)
    {
        if (animation == null)
            return;
        if (animation[animationName] == null)
            return;
        if (loop)
        {
            animation[animationName].wrapMode = WrapMode.Loop;

        }
        else
        {
            // Once stops the clip at its end instead of repeating.
            animation[animationName].wrapMode = WrapMode.Once;
        }
        animation.CrossFade(animationName);
    }
    public void CrossAnimation(string animationName, bool loop,float speed= 1)
    {
        if (animation == null)
            return;
        if (animation[animationName] == null)
            return;
        if (loop)
        {
            animation[animationName].wrapMode = WrapMode.Loop;
        }
        else
        {
            animation[animationName].wrapMode = WrapMode.Once;
        }
        animation[animationName].speed = speed;
        animation.CrossFade(animationName);
    }
}
