using System;
using UnityEngine;

/// <summary>
/// A full brightness curve for UnlitTextureColor: the value runs from normal (0.5) up to white (1)
/// and back to normal over duration, reporting start, each step and finish.
/// </summary>
public class CurveChangeFull : MonoBehaviour
{
    public event Action<float> mEventStart;
    public event Action<float> mEventUpdate;
    public event Action<float> mEventFinish;

    public float duration = 1f;
    public float normalValue = 0.5f;
    public float whiteValue = 1f;

    float time;
    bool running = false;

    public void Begin()
    {
        time = 0f;
        running = true;
        if (mEventStart != null)
        {
            mEventStart(normalValue);
        }
    }

    void Update()
    {
        if (!running)
        {
            return;
        }

        time += Time.deltaTime;
        float k = Mathf.Clamp01(time / duration);
        // Up in the first half, down in the second.
        float value = Mathf.Lerp(normalValue, whiteValue, 1f - Mathf.Abs(k * 2f - 1f));
        if (mEventUpdate != null)
        {
            mEventUpdate(value);
        }

        if (k >= 1f)
        {
            running = false;
            if (mEventFinish != null)
            {
                mEventFinish(value);
            }
        }
    }
}
