/*
 * Fades alpha from its current value to 0 or 1 over a time, then calls back; starting a new fade
 * stops the running one, whose callback is then never called.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the run camera's screen to black and back; alpha 1 is fully black.
/// </summary>
public class FollowCamera_BlackScreen : MonoBehaviour
{
    public float alpha = 0f;

    public void ToBlack(Action callback, float time)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(1f, time, callback));
    }

    public void ToClear(Action callback, float time)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(0f, time, callback));
    }

    IEnumerator Fade(float to, float time, Action callback)
    {
        float from = alpha;
        float t = 0f;
        // A time of 0 or less skips the loop, so alpha jumps straight to the target and the
        // callback runs at once.
        while (t < time)
        {
            t += Time.deltaTime;
            alpha = Mathf.Lerp(from, to, t / time);
            yield return null;
        }
        alpha = to;

        if (callback != null)
        {
            callback();
        }
    }
}
