// Stand-in for the Android side (billing, TalkingData analytics, exit dialog) behind the project's JavaCommunication: purchases answer unpaid, events are recorded, the exit dialog answers yes.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidBridge
{
	/// <summary>
	/// What a purchase answers: 0 unpaid. Only a test's own code sets 1 (paid).
	/// </summary>
	public static int PayAnswer = 0;

	/// <summary>
	/// Analytics events sent, as "event" or "event:label".
	/// </summary>
	public static List<string> Events = new List<string>();

	static AndroidBridge()
	{
		Host.OnReset += delegate
		{
			PayAnswer = 0;
			Events.Clear();
		};
	}

	public static void Purchase(int id, Action<int> cb)
	{
		if (cb != null)
			cb(PayAnswer);
	}

	public static void Exit(Action<string> cb)
	{
		if (cb != null)
			cb("1");
	}

	public static void OnTDEvent(string ev, string label)
	{
		Events.Add(string.IsNullOrEmpty(label) ? ev : ev + ":" + label);
	}
}
