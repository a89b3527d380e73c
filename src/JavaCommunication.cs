using System;

/// <summary>
/// The Android side of the game: billing, TalkingData analytics and the exit dialog.
/// </summary>
public class JavaCommunication
{
    private static JavaCommunication _instance;
    public static JavaCommunication Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new JavaCommunication();
            }
            return _instance;
        }
    }

    /// <summary> 支付: the callback gets 1 when paid, 0 when not </summary>
    public void Purchase(int id, Action<int> callback)
    {
        AndroidBridge.Purchase(id, callback);
    }

    /// <summary> 退出对话框: the callback gets "1" when the player confirms </summary>
    public void Exit(Action<string> callback)
    {
        AndroidBridge.Exit(callback);
    }

    /// <summary> 统计事件 </summary>
    public void OnTDEvent(string eventId, string label = "")
    {
        AndroidBridge.OnTDEvent(eventId, label);
    }
}
