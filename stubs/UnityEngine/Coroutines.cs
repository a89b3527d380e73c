// Stand-in for Unity's coroutine scheduler (Unity 4 engine): steps IEnumerators by what they yield.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal sealed class Routine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator body;
		internal object wait;
		internal double waitUntil;
		internal int lastFrame;
		internal int stamp;
		internal bool done;
		internal Coroutine handle;
	}

	internal enum CoroutinePhase { Update, Fixed, EndOfFrame }

	internal static class Coroutines
	{
		internal static readonly List<Routine> routines = new List<Routine>();
		static int stampCounter;

		internal static void Reset()
		{
			foreach (Routine r in routines) r.done = true;
			routines.Clear();
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator body, string methodName)
		{
			if (body == null) return null;
			Routine r = new Routine { owner = owner, body = body, methodName = methodName };
			r.handle = new Coroutine { routine = r };
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		/// <summary>Runs the routine up to its next yield and records what it waits for.</summary>
		static void Advance(Routine r)
		{
			while (true)
			{
				r.lastFrame = Host.Frame;
				r.stamp = stampCounter;
				bool more;
				try
				{
					more = r.body.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				if (r.done) return;
				if (!more)
				{
					r.done = true;
					return;
				}
				object y = r.body.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) y = Start(r.owner, nested, null);
				r.wait = y;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) r.waitUntil = Time.timeDouble + w.seconds - 1e-6;
				Coroutine c = y as Coroutine;
				if (c != null && c.routine.done) continue;
				return;
			}
		}

		static bool Ready(Routine r, CoroutinePhase phase)
		{
			object y = r.wait;
			if (y is WaitForFixedUpdate) return phase == CoroutinePhase.Fixed;
			if (y is WaitForEndOfFrame) return phase == CoroutinePhase.EndOfFrame;
			if (phase != CoroutinePhase.Update) return false;
			Coroutine c = y as Coroutine;
			if (c != null) return c.routine.done;
			if (r.lastFrame >= Host.Frame) return false;
			WaitForSeconds w = y as WaitForSeconds;
			if (w != null) return Time.timeDouble >= r.waitUntil;
			AsyncOperation op = y as AsyncOperation;
			if (op != null) return op.isDone;
			WWW www = y as WWW;
			if (www != null) return www.isDone;
			return true;
		}

		internal static void Resume(CoroutinePhase phase)
		{
			if (routines.Count == 0) return;
			stampCounter++;
			int stamp = stampCounter;
			foreach (Routine r in routines.ToArray())
			{
				if (r.done || r.stamp == stamp) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
				{
					r.done = true;
					continue;
				}
				if (Ready(r, phase)) Advance(r);
			}
		}

		internal static void Compact()
		{
			routines.RemoveAll(r => r.done);
		}

		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Routine r in routines)
				if (r.owner == (object)owner && (methodName == null || r.methodName == methodName)) r.done = true;
		}

		internal static void Stop(Coroutine c)
		{
			if (c != null && c.routine != null) c.routine.done = true;
		}

		/// <summary>Stops every coroutine of the behaviours on this object (it was deactivated or destroyed).</summary>
		internal static void StopAll(GameObject go)
		{
			foreach (Routine r in routines)
				if (r.owner.gameObject == (object)go) r.done = true;
		}
	}

	/// <summary>Invoke/InvokeRepeating timers, run once per frame after the coroutines.</summary>
	internal static class Invokes
	{
		sealed class Entry
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal double due;
			internal float repeat;
			internal bool cancelled;
		}

		static readonly List<Entry> entries = new List<Entry>();

		internal static void Reset() { entries.Clear(); }

		internal static void Add(MonoBehaviour owner, string methodName, float time, float repeat)
		{
			entries.Add(new Entry { owner = owner, methodName = methodName, due = Time.timeDouble + time - 1e-6, repeat = repeat });
		}

		internal static void Cancel(MonoBehaviour owner, string methodName)
		{
			foreach (Entry e in entries)
				if (e.owner == (object)owner && (methodName == null || e.methodName == methodName)) e.cancelled = true;
			entries.RemoveAll(e => e.cancelled);
		}

		internal static void Run()
		{
			if (entries.Count == 0) return;
			foreach (Entry e in entries.ToArray())
			{
				int guard = 0;
				while (!e.cancelled && Time.timeDouble >= e.due && guard++ < 1000)
				{
					if (e.owner.destroyed) { e.cancelled = true; break; }
					if (e.repeat < 0f) e.cancelled = true;
					else e.due += Math.Max(e.repeat, 1e-4);
					Messages.CallByName(e.owner, e.methodName);
					if (e.repeat <= 0f) break;
				}
			}
			entries.RemoveAll(e => e.cancelled);
		}
	}
}
