// Stand-in for UnityEngine.MonoBehaviour (Unity 4 engine): script base; coroutines and Invoke run by Host's frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!CanStart()) return null;
			return Coroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			if (!CanStart()) return null;
			System.Reflection.MethodInfo m = Messages.FindMethod(GetType(), methodName, value, true);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object result;
			try
			{
				result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			return Coroutines.Start(this, result as IEnumerator, methodName);
		}

		bool CanStart()
		{
			if (destroyed || gameObject == null) return false;
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return false;
			}
			return true;
		}

		public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }

		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(routine); }

		public void StopAllCoroutines() { Coroutines.Stop(this, null); }

		public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Invokes.Cancel(this, null); }

		public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
