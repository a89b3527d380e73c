// Stand-in for the JPush Unity plug-in's JPushBinding: no push service; each call is recorded in Calls.
using System.Collections.Generic;
using UnityEngine;

public class JPushBinding
{
	/// <summary>
	/// The calls made, e.g. "initJPush(EvleLiaJPushProxy,)".
	/// </summary>
	public static List<string> Calls = new List<string>();

	static JPushBinding()
	{
		Host.OnReset += delegate { Calls.Clear(); };
	}

	public static void setDebug(bool enable)
	{
		Calls.Add("setDebug(" + enable + ")");
	}

	public static void initJPush(string gameObject, string func)
	{
		Calls.Add("initJPush(" + gameObject + "," + func + ")");
	}

	public static void isQuit()
	{
		Calls.Add("isQuit()");
	}
}
