/*
 * Starts crash reporting with a fixed key, channel and user tag on Awake, then removes this
 * component.
 */
using UnityEngine;

public class TestinInit : MonoBehaviour 
{
    const string TestinAppKey = "YOUR_TESTIN_APP_KEY";
    const string TestinChannel = "Test";
    private void Awake()
    {
        TestinCrashHelper.Init(TestinAppKey, TestinChannel);
		TestinCrashHelper.SetUserInfo("demo_user");
        Destroy(this);      //这一步仅为了实现：只运行一次
    }
} 
