using UnityEngine;
using GameCommon;

/// <summary>
/// Values shared while the game runs: objects found at start-up, the current follow camera, the
/// settings file and the quality level.
/// </summary>
public class RuntimeGlobalValue
{
    /// <summary>
    /// 画质等级. FramesPerSecond.AutoSetQuality maps the device to 0..2.
    /// </summary>
    public enum QualityLevel
    {
        Fuck,   //最低: no backdrops, no lights, no tap effects
        Low,    //only the effects on EffectAssetManager's low list
        High,
    }

    /// <summary> 场景主光 "_MainLight" </summary>
    public static GameObject GlbDirLit;
    public static UICamera MainUICamera;
    public static FollowCameraBase FollowCamera;
    public static GameObject FollowCameraObj;
    /// <summary> GameSetting.txt, read by UpgradeManager at start-up </summary>
    public static GameSetting Setting;
    /// <summary> Shop shortcuts on the coin and stamina bars answer only while this is set. </summary>
    public static bool IsGo = true;

    /// <summary>
    /// Kept in the settings file (GameSetting.qualityLevel); High until the file has been read.
    /// </summary>
    public static QualityLevel QALevel
    {
        get { return Setting == null ? QualityLevel.High : (QualityLevel)Setting.qualityLevel; }
        set { Setting.qualityLevel = (int)value; }
    }

    /// <summary> Turns the UI camera's input off (true) or on again (false). </summary>
    public static void DisableInputEvent(bool disable)
    {
        if (MainUICamera != null)
        {
            MainUICamera.enabled = !disable;
        }
    }
}
