// Stand-in for UnityEngine.Debug (Unity 4 engine): writes to the console (standard error) and to the
// log callback that Application.RegisterLogCallback set; errors are kept in Host.Errors.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message, ""); }
		/// <summary>
		/// The context object is dropped here, unlike Unity, which uses it to point the editor
		/// console at that object.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, ""); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write(LogType.Error, message, ""); }
		public static void LogError(object message, Object context) { LogError(message); }

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
		}

		public static void LogException(Exception exception, Object context) { LogException(exception); }

		/// <summary>
		/// DrawRay draws nothing in this stub, unlike Unity, which draws the ray in the editor's
		/// Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		static bool inCallback;

		static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			string prefix = type == LogType.Log ? "" : "[" + type + "] ";
			Console.Error.WriteLine(prefix + text + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
			if (type == LogType.Error || type == LogType.Exception) Host.Errors.Add(text + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
			Application.LogCallback handler = Application.logCallback;
			if (handler == null || inCallback) return;
			inCallback = true;
			try { handler(text, stackTrace, type); }
			catch (Exception e) { Console.Error.WriteLine("[Exception] in log callback: " + e); }
			finally { inCallback = false; }
		}
	}
}
