using System;
using UnityEngine;

/// <summary>
/// Half of the brightness curve for UnlitTextureColor: Begin runs the value from normal (0.5) to
/// white (1), Back runs it from where it is to normal, BackFromWhite from white to normal.
/// </summary>
public class CurveChangeHalf : MonoBehaviour
{
    public event Action<float> mEventStart;
    public event Action<float> mEventUpdate;
    public event Action<float> mEventFinish;

    public float duration = 0.5f;
    public float normalValue = 0.5f;
    public float whiteValue = 1f;

    float value = 0.5f;
    float from;
    float to;
    float time;
    bool running = false;

    public void Begin()
    {
        Play(normalValue, whiteValue);
    }

    public void Back()
    {
        Play(value, normalValue);
    }

    public void BackFromWhite()
    {
        Play(whiteValue, normalValue);
    }

    void Play(float from, float to)
    {
        this.from = from;
        this.to = to;
        value = from;
        time = 0f;
        running = true;
        if (mEventStart != null)
        {
            mEventStart(value);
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
        value = Mathf.Lerp(from, to, k);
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
