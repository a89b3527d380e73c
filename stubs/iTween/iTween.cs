// Stand-in for iTween (Pixelplacement): a component on the target that moves it along points or turns it over time, linearly, then sends its "oncomplete" message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	bool rotate;
	Vector3[] path;
	Quaternion fromRotation;
	Quaternion toRotation;
	float duration;
	float time;
	LoopType loopType = LoopType.none;
	bool backward;
	bool orientToPath;
	string onComplete;
	bool stopped;

	/// <summary>
	/// Moves to the world position over time seconds.
	/// </summary>
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Hashtable args = new Hashtable();
		args.Add("position", position);
		args.Add("time", time);
		MoveTo(target, args);
	}

	/// <summary>
	/// Keys read: "position" (Vector3) or "path" (Vector3[]), "time" or "speed", "looptype",
	/// "oncomplete" (message sent to the target at the end, not with a loop), "orienttopath",
	/// "movetopath" (true, the default, first travels from the current position to the path's
	/// start). Any easing runs linear.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3[] points;
		if (args.Contains("path"))
		{
			points = (Vector3[])args["path"];
			if (!args.Contains("movetopath") || (bool)args["movetopath"])
			{
				Vector3[] withStart = new Vector3[points.Length + 1];
				withStart[0] = target.transform.position;
				Array.Copy(points, 0, withStart, 1, points.Length);
				points = withStart;
			}
		}
		else
		{
			points = new Vector3[] { target.transform.position, (Vector3)args["position"] };
		}

		iTween tween = Launch(target, false, args);
		tween.path = points;
		if (args.Contains("speed"))
		{
			float length = 0f;
			for (int i = 1; i < points.Length; i++)
				length += Vector3.Distance(points[i - 1], points[i]);
			float speed = Convert.ToSingle(args["speed"]);
			tween.duration = speed > 0f ? length / speed : 0f;
		}
		if (args.Contains("orienttopath"))
			tween.orientToPath = (bool)args["orienttopath"];
	}

	/// <summary>
	/// Turns to the world euler angles over time seconds.
	/// </summary>
	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Hashtable args = new Hashtable();
		args.Add("time", time);
		iTween tween = Launch(target, true, args);
		tween.fromRotation = target.transform.rotation;
		tween.toRotation = Quaternion.Euler(rotation);
	}

	/// <summary>
	/// Called every frame: turns this frame's share (deltaTime / time) of the way to the euler angles.
	/// </summary>
	public static void RotateUpdate(GameObject target, Vector3 rotation, float time)
	{
		float t = time > 0f ? Mathf.Clamp01(Time.deltaTime / time) : 1f;
		target.transform.rotation = Quaternion.Slerp(target.transform.rotation, Quaternion.Euler(rotation), t);
	}

	/// <summary>
	/// An editor gizmo in Unity; nothing is drawn here.
	/// </summary>
	public static void DrawPath(Vector3[] path, Color color)
	{
	}

	/// <summary>
	/// Adds a tween of that kind to the target, stopping the one of the same kind already running.
	/// </summary>
	static iTween Launch(GameObject target, bool rotate, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.rotate == rotate && !old.stopped)
			{
				old.stopped = true;
				Destroy(old);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.rotate = rotate;
		tween.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		if (args.Contains("looptype"))
			tween.loopType = (LoopType)args["looptype"];
		if (args.Contains("oncomplete"))
			tween.onComplete = (string)args["oncomplete"];
		return tween;
	}

	void Update()
	{
		if (stopped)
			return;
		time += backward ? -Time.deltaTime : Time.deltaTime;
		bool done = false;
		if (!backward && time >= duration)
		{
			if (loopType == LoopType.loop)
				time = duration > 0f ? time - duration : 0f;
			else if (loopType == LoopType.pingPong)
			{
				time = duration;
				backward = true;
			}
			else
			{
				time = duration;
				done = true;
			}
		}
		else if (backward && time <= 0f)
		{
			time = 0f;
			backward = false;
		}
		Apply(duration > 0f ? Mathf.Clamp01(time / duration) : 1f);
		if (done)
		{
			stopped = true;
			Destroy(this);
			if (!string.IsNullOrEmpty(onComplete))
				gameObject.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Apply(float t)
	{
		if (rotate)
		{
			transform.rotation = Quaternion.Slerp(fromRotation, toRotation, t);
			return;
		}
		// Walks the straight segments between the points by length.
		float total = 0f;
		for (int i = 1; i < path.Length; i++)
			total += Vector3.Distance(path[i - 1], path[i]);
		float left = total * t;
		for (int i = 1; i < path.Length; i++)
		{
			float seg = Vector3.Distance(path[i - 1], path[i]);
			if (left <= seg || i == path.Length - 1)
			{
				transform.position = seg > 0f ? Vector3.Lerp(path[i - 1], path[i], Mathf.Clamp01(left / seg)) : path[i];
				Vector3 dir = backward ? path[i - 1] - path[i] : path[i] - path[i - 1];
				if (orientToPath && dir != Vector3.zero)
					transform.rotation = Quaternion.LookRotation(dir);
				return;
			}
			left -= seg;
		}
	}
}
