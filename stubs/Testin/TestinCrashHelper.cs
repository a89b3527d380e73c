// Stand-in for the Testin crash SDK's TestinCrashHelper: no crash reporting; each call is recorded in Calls.
using System.Collections.Generic;
using UnityEngine;

public class TestinCrashHelper
{
	/// <summary>
	/// The calls made, e.g. "Init(key,Test)".
	/// </summary>
	public static List<string> Calls = new List<string>();

	static TestinCrashHelper()
	{
		Host.OnReset += delegate { Calls.Clear(); };
	}

	public static void Init(string appKey, string channel)
	{
		Calls.Add("Init(" + appKey + "," + channel + ")");
	}

	public static void SetUserInfo(string userInfo)
	{
		Calls.Add("SetUserInfo(" + userInfo + ")");
	}
}
