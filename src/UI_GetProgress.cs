/*
 * Progress tip that shows current and total counts for a task category, updated through the
 * UIShowTip event. The payload is an int array: [0] current, [1] total, [2] a category index from
 * 0 to 6 mapped to a fixed label. The handler is added in Awake and removed in both OnFinish and
 * OnDestroy.
 */
using UnityEngine;

public class UI_GetProgress : MonoBehaviour {

    public UILabel CurrentCount;
    public UILabel AmountsCount;
    public UILabel ShowType;



    void Awake()
    {
        // Registered in Awake so that events raised right after creation reach this tip.
        UIManager.RegisterUIEventHander(UIEventType.UIShowTip, OnEvent);
    }

    void OnEvent(UIEventType eventType, object param)
    {
        if (eventType == UIEventType.UIShowTip)
        {
            // The payload must hold at least three ints; a category outside 0–6 leaves ShowType's
            // previous text unchanged.
            int[] data = (int[])param;
            if (data[2] == 0)
            {
                ShowType.text = "每日一";
            }
            if (data[2] == 1)
            {
                ShowType.text = "每日二";
            }
            if (data[2] == 2)
            {
                ShowType.text = "每日三";
            }
            if (data[2] == 3)
            {
                ShowType.text = "每日四";
            }
            if (data[2] == 4)
            {
                ShowType.text = "主线";
            }
            if (data[2] == 5)
            {
                ShowType.text = "限时";
            }
            if (data[2] == 6)
            {
                ShowType.text = "进阶";
            }
            CurrentCount.text = data[0].ToString();
            AmountsCount.text = data[1].ToString();
            
        }
    }

    /// <summary>
    /// Closes the tip; the handler is also removed when the tip is destroyed any other way.
    /// </summary>
    public void OnFinish()
    {
        // Destroy takes effect at the end of the frame, so the unregister call after it still
        // runs.
        Destroy(this.gameObject);
        UIManager.UnregisterUIEventHander(UIEventType.UIShowTip, OnEvent);
    }

    void OnDestroy()
    {
        UIManager.UnregisterUIEventHander(UIEventType.UIShowTip, OnEvent);
    }
}
