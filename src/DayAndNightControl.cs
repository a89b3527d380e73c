using System;
using UnityEngine;

/// <summary>
/// Switches every DayAndNight in the scene between day and night each interval seconds, starting
/// with night.
/// </summary>
public class DayAndNightControl : MonoBehaviour
{
    Action onChange;
    float interval;
    float time;
    bool toNight = true;

    public void Begin(Action callback, float interval)
    {
        onChange = callback;
        this.interval = interval;
        time = 0f;
    }

    void Update()
    {
        if (interval <= 0f)
        {
            return;
        }

        time += Time.deltaTime;
        if (time >= interval)
        {
            time = 0f;
            foreach (DayAndNight d in FindObjectsOfType<DayAndNight>())
            {
                d.UpdateDayAndNight(toNight);
            }
            toNight = !toNight;
            if (onChange != null)
            {
                onChange();
            }
        }
    }
}
