/*
 * Makes the attached Light pulse along a cosine wave after a start delay, either endlessly or for
 * a set time followed by a stepwise fade-out.
 */
using UnityEngine;

public class Art_LightControl : MonoBehaviour
{
    public float Delay = 0;
    public float duration = -1;
    private float newduration = 0;
    public float rate = 0.5f;
    public float intensity = 2;
    private float timer = 0;
    public float Interval = 1;
    public float FadeOut = 0.1f;

    // Use this for initialization
    void Start()
    {
        // Delay and duration are measured from this moment.
        timer = Time.time;
        // End of the pulsing relative to Start: delay 1 and duration 3 end it 4 s after Start.
        newduration = duration + Delay;
        light.intensity = -0;
        if (Interval <= 0.0f)
        {
            // A zero or negative swing becomes 0.1, so the light always pulses.
            Interval = 0.1f;
        }
    }
    // Update is called once per frame
    void Update()
    {
        float time = Time.time;

        // The phase uses absolute game time and rate is the period in seconds: with rate 0.5 the
        // wave repeats twice a second, and the defaults swing between 1 and 3.
        float ptime = time / rate * 2 * Mathf.PI;
        float newintensity = Mathf.Cos(ptime) * Interval + intensity;

        if (Time.time - timer > Delay)
        {
            // -1 or 0 means pulsing with no end.
            if (duration == -1 || duration == 0)
            {
                light.intensity = newintensity;
            }
            else if (Time.time - timer < newduration)
            {
                light.intensity = newintensity;
            }
            else if (Time.time - timer > newduration)
            {
                if (light.intensity > 0)
                {
                    // Each frame past the end takes FadeOut off the intensity until it is no
                    // longer above zero.
                    light.intensity = light.intensity - FadeOut;
                }
            }
        }
    }
}
