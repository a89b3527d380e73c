/*
 * Blends between day and night by writing one value, 0 for day and 1 for night, to the skybox
 * material's _Blend and this object's renderer material's _Adjust. Start caches whichever of the
 * two exists. UpdateDayAndNight starts a gradual transition that LateUpdate steps each frame,
 * while ToDayOrNight sets either end at once. OnDestroy puts both back to day.
 */
using UnityEngine;


public class DayAndNight : MonoBehaviour {

    private const string KEY_SHADER_ATT_BLEND = "_Blend";
    private const string KEY_SHADER_ATT_ADJUST = "_Adjust";

    private const string KEY_SHADER_NAME = "BlendDiffuse";

    private Material mMaterialSkybox;
    private Material mMaterialOther;

    private bool IsUpdate;

    private bool DayToNight;

    private float time;

    /// <summary>
    /// time grows by smoothDeltaTime / 8, so a full transition takes about 8 seconds of smoothed
    /// frame time.
    /// </summary>
    private float mSpeedOffset = 8f;

    void Start()
    {
        OnStartSkyBox();
        OnStartOthers();
    }

    void OnDestroy()
    {
        SetDayAndNight(0.0f);
    }

    void OnStartSkyBox()
    {
        Skybox skybox = GetComponent<Skybox>();
        if (skybox != null)
        {
            mMaterialSkybox = skybox.material;
          
        }
    }

    void OnStartOthers()
    {
        if (gameObject.renderer != null)
        {
            mMaterialOther = gameObject.renderer.material;
           
        }
    }

    void SetDayAndNight(float value)
    {
        // Missing materials are skipped, so the object may carry only a Skybox or only a Renderer.
        if(mMaterialSkybox != null)
        {
            mMaterialSkybox.SetFloat(KEY_SHADER_ATT_BLEND, value);
        }

        if(mMaterialOther != null)
        {
            mMaterialOther.SetFloat(KEY_SHADER_ATT_ADJUST, value);
        }
    }
    void LateUpdate()
    {
        if (IsUpdate)
        {
            // The value is computed before time advances, so the first frame writes the start
            // value, 0 or 1.
            float value = CalculateValue();
            SetDayAndNight(value);
            time += Time.smoothDeltaTime / mSpeedOffset;
        }
        else
        {
            // While idle, time stays at zero so the next transition starts from its beginning.
            time = 0;
        }
    }

    float CalculateValue()
    {
        float value = 0.0f;
        if (DayToNight)
        {
            value = Mathf.Clamp01(time);
            // At the end the flag clears and time resets, leaving the final value in place.
            if(value >= 1.0f)
            {
                IsUpdate = false;
                time = 0.0f;
            }
        }
        else
        {
            // Night to day runs backwards: time 0.25 gives 0.75.
            value = 1.0f - Mathf.Clamp01(time);
            if(value <= 0.0f)
            {
                IsUpdate = false;
                time = 0.0f;
            }
        }

        return value;
    }

    public void UpdateDayAndNight(bool DayToNight)
    {
        // time is not reset here, so reversing midway jumps: at time 0.3 day-to-night shows 0.3,
        // and after reversing the next frame shows about 0.7.
        this.DayToNight = DayToNight;
        IsUpdate = true;
    }

    public bool IsDay()
    {
        // Reports the direction last requested through UpdateDayAndNight, not the current blend;
        // ToDayOrNight leaves it unchanged.
        return !DayToNight;
    }

    public void ToDayOrNight(bool toDay)
    {
        if (toDay)
        {
            SetDayAndNight(0.0f);
        }
        else
        {
            SetDayAndNight(1.0f);
        }
    }

}
