/*
 * Collects Unity log messages into a short static list, each tagged by its log type. Awake turns
 * Debuger logging on only in the editor, clears the list and registers one callback that trims the
 * oldest entry before adding each new message.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 日志管理器，用于输出UI日志
/// </summary>
public class LogManager : MonoBehaviour
{
    private Vector2 scrollPos = Vector2.zero;
    //监测操作时候报错
    private static List<string> messageList = new List<string>();
    /// <summary>
    /// Not read by any code in this class.
    /// </summary>
    public bool debugIsOn=false;
    private static Application.LogCallback handler;

    //设置是否打开LOG还是关闭
    void Awake()
    {
        if (Application.isEditor)
        {
            Debuger.EnableLog = true;
        }
        else
        {
            Debuger.EnableLog = false;
        }
        messageList.Clear();
        Application.RegisterLogCallback((condition, stackTrace, type) =>
        {
            // The trim runs before the add, and only when more than six are held, so the list tops
            // out at seven entries. Log types not matched below, such as Assert, still cause a
            // trim without adding anything.
            if (messageList.Count > 6)
            {
                messageList.RemoveAt(0);
            }
            if (type == LogType.Log)
            {
                // The stack trace is appended to the message with no separator.
                LogManager.Log(condition + stackTrace);
            }
            else if (type == LogType.Error)
            {
                LogManager.Error(condition + stackTrace);
            }
            else if (type == LogType.Warning)
            {
                LogManager.Warning(condition + stackTrace);
            }
            else if (type == LogType.Exception)
            {
                LogManager.Exception(condition + stackTrace);
            }
        });

    }

    /// <summary>
    /// These adders are public and skip the trim, so direct calls can grow the list past seven
    /// entries.
    /// </summary>
    public static void Log(string newString)
    {
        messageList.Add("[Log:]"+newString);
    }

    public static void Error(string newString)
    {
        messageList.Add("[Error:]" + newString);
    }

    public static void Warning(string newString)
    {
        messageList.Add("[Warning:]" + newString);
    }

    public static void Exception(string newString)
    {
        messageList.Add("[Exception:]" + newString);
    }
}
