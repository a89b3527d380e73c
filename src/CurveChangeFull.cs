using System;
using UnityEngine;

/// <summary>
/// The run the brightness curves for UnlitTextureColor share: it reports the start value, the value
/// at each step until Duration has passed, and the last value at the finish.
/// </summary>
public abstract class CurveChange : MonoBehaviour
{
    public event Action<float> mEventStart;
    public event Action<float> mEventUpdate;
    public event Action<float> mEventFinish;

    public float normalValue = 0.5f;
    public float whiteValue = 1f;

    float time;
    bool running = false;

    /// <summary> Seconds a run takes. </summary>
    protected abstract float Duration { get; }

    /// <summary> The value at k (0 at the start, 1 at the finish). </summary>
    protected abstract float ValueAt(float k);

    protected void Run(float startValue)
    {
        time = 0f;
        running = true;
        if (mEventStart != null)
        {
            mEventStart(startValue);
        }
    }

    void Update()
    {
        if (!running)
        {
            return;
        }

        time += Time.deltaTime;
        float k = Mathf.Clamp01(time / Duration);
        float value = ValueAt(k);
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

/// <summary>
/// A full brightness curve for UnlitTextureColor: the value runs from normal (0.5) up to white (1)
/// and back to normal over duration, reporting start, each step and finish.
/// </summary>
public class CurveChangeFull : CurveChange
{
    public float duration = 1f;

    protected override float Duration { get { return duration; } }

    public void Begin()
    {
        Run(normalValue);
    }

    protected override float ValueAt(float k)
    {
        // Up in the first half, down in the second.
        return Mathf.Lerp(normalValue, whiteValue, 1f - Mathf.Abs(k * 2f - 1f));
    }
}
