using UnityEngine;

/// <summary>
/// Half of the brightness curve for UnlitTextureColor: Begin runs the value from normal (0.5) to
/// white (1), Back runs it from where it is to normal, BackFromWhite from white to normal.
/// </summary>
public class CurveChangeHalf : CurveChange
{
    public float duration = 0.5f;

    float value = 0.5f;
    float from;
    float to;

    protected override float Duration { get { return duration; } }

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
        Run(value);
    }

    protected override float ValueAt(float k)
    {
        value = Mathf.Lerp(from, to, k);
        return value;
    }
}
