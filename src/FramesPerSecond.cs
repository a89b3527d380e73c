/*
 * Measures the frame rate over fixed intervals and keeps it as a string. On scene events it
 * replaces that text with a loading notice or forwards the new scene name to the UI as a tip. The
 * component lives across scene loads and holds its two GlobalEvent subscriptions from Start until
 * OnDestroy. Its static AutoSetQuality computes a quality level from hardware figures, and only on
 * first boot.
 */
using UnityEngine;

public class FramesPerSecond : MonoBehaviour
{
    private const string DemoMark = "Demo";
    /// <summary>
    /// FPS的差异.
    /// </summary>
    public float updateInterval = 1.0F;
    /// <summary>
    /// 帧率.
    /// </summary>
    public int frameRates = 60;
    /// <summary>
    /// Sum of the per-frame rates (timeScale divided by deltaTime) since the last report.
    /// </summary>
    private float accum = 0.0f;
    /// <summary>
    /// 采样过渡.
    /// </summary>
    private int frames = 0;
    /// <summary>
    /// 执行实践的速度.
    /// </summary>
    private float timeleft;

    string sceneResName = string.Empty;
    private string fps;

    void Start()
    {
        timeleft = updateInterval;
        GameObject.DontDestroyOnLoad(gameObject);
        GlobalEvent.Instance.Subscribe(GlobalEventKey.LoadInteractObjects, OnEvent);
        GlobalEvent.Instance.Subscribe(GlobalEventKey.EnterNewScene, OnEvent);
    }

    void OnDestroy()
    {
        GlobalEvent.Instance.Unsubscribe(GlobalEventKey.LoadInteractObjects, OnEvent);
        GlobalEvent.Instance.Unsubscribe(GlobalEventKey.EnterNewScene, OnEvent);
    }

    void OnEvent(string eventId, object para)
    {
        if (eventId == GlobalEventKey.LoadInteractObjects)
        {
            fps = "Loading...";
        }
        else if (eventId == GlobalEventKey.EnterNewScene)
        {
            // Scene names containing chongdong or yun are skipped entirely: they are neither
            // stored nor announced.
            string sResName = para.ToString();

            if (sResName.Contains("chongdong") || sResName.Contains("yun")) return;

            sceneResName = para.ToString();

            //显示场景文字提示            
            UIManager.UIEventNotify(UIEventType.ShowMainTips, para.ToString());
        }
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // A zero deltaTime adds nothing, which avoids dividing by zero, but the frame is still
        // counted.
        accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
        ++frames;

        if (timeleft <= 0.0)
        {
            // accum is cast to int before the integer division, so the result is a whole number.
            // Example: 60 frames of 1/60 s at timeScale 1 add 60 each, so accum is 3600 and the
            // result is 3600 / 60 = 60.
            fps = "" + (int)accum / frames;
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
    /// <summary>
    /// Autos the set quality.
    /// 自动根据机器设置质量
    /// </summary>
    public static void AutoSetQuality()
    {
        if (RuntimeGlobalValue.Setting.firstBoot)
        {
            int screenArea = Screen.width * Screen.height;
            float fillrate = SystemInfo.graphicsPixelFillrate;
            int shaderLevel = SystemInfo.graphicsShaderLevel;
            int systemMemory = SystemInfo.systemMemorySize + SystemInfo.graphicsMemorySize;
            int cpuCores = SystemInfo.processorCount;
           
            // A negative fillrate means the device did not report one. An estimate is then built
            // from the shader level and scaled by core count, memory (system plus graphics, in MB)
            // and screen area. Example: shader level 30 gives 2000, four cores double it to 4000,
            // 1500 MB doubles it to 8000, and 720x1280 (921600 pixels) keeps it at 8000.
            if (fillrate < 0) //获取不到,手动设置
            {
                if (shaderLevel <= 10)// < SM2.0
                    fillrate = 1000;
                else if (shaderLevel <= 20)// SM2.0
                    fillrate = 1300;
                else if (shaderLevel <= 30)// SM3.0
                    fillrate = 2000;
                else
                    fillrate = 3000;

                if (cpuCores <= 1)// 单核心
                    fillrate *= 0.5f;
                else if (cpuCores <= 2)// 双核心
                    fillrate *= 1f;
                else if (cpuCores <= 4)// 四核心
                    fillrate *= 2f;
                else // 更多核心
                    fillrate *= 3f;

                if (systemMemory <= 256)// < 256M
                    fillrate *= 0.25f;
                else if (systemMemory <= 512)// 512M
                    fillrate *= 0.5f;
                else if (systemMemory <= 1024)// 1024M
                    fillrate *= 1f;
                else if (systemMemory <= 2048)// 2048M
                    fillrate *= 2f;
                else// > 2048M
                    fillrate *= 3f;

                if (screenArea <= 384000)
                    fillrate *= 1.25f; //480 * 800  最小分辨率
                else if (screenArea <= 921600)
                    fillrate *= 1f; //720 * 1280
                else if (screenArea <= 2073600)
                    fillrate *= 0.75f; //1080 * 1920
                else
                    fillrate *= 0.5f; //更高分辨率
            }

            int level = 0;

            // Up to 2000 is level 0, up to 6000 is level 1, and anything above is level 2, so the
            // 8000 estimate lands on level 2. A reported fillrate skips the estimate and is
            // bucketed as it is.
            if (fillrate <= 2000)
                level = 0;
            else if (fillrate <= 6000)
                level = 1;
            else
                level = 2;

            //设置效果
            RuntimeGlobalValue.QALevel = (RuntimeGlobalValue.QualityLevel)level;
        }
        else
        {
            RuntimeGlobalValue.QALevel = RuntimeGlobalValue.QALevel;
        }
    }

    void OnGUI()
    {
    }
}
