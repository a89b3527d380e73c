// Stand-in for UnityEngine.Application (Unity 4 engine): paths from settings (GAME_SRC_DIR, GAME_DATA_DIR,
// GAME_SERVER), level loading through Host, Quit, the log callback.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		Application() { }

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback logCallback;
		static string s_dataPath;
		static string s_persistentDataPath;
		internal static string gameServer;

		static Application() { ReadSettings(); }

		/// <summary>Reads the settings (environment variables) again; Host.Reset calls it.</summary>
		internal static void ReadSettings()
		{
			string src = Environment.GetEnvironmentVariable("GAME_SRC_DIR");
			s_dataPath = Slashes(string.IsNullOrEmpty(src) ? FindSrc() : Path.GetFullPath(src));
			string data = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
			s_persistentDataPath = Slashes(Path.GetFullPath(string.IsNullOrEmpty(data) ? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData") : data));
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			gameServer = (string.IsNullOrEmpty(server) ? "http://127.0.0.1:6061" : server).TrimEnd('/');
			logCallback = null;
			loadedLevelName = "";
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			backgroundLoadingPriority = ThreadPriority.Normal;
		}

		static string Slashes(string path) { return path.Replace('\\', '/').TrimEnd('/'); }

		/// <summary>The nearest parent of the current dir or of the app's dir holding src/Game.csproj, + "/src".</summary>
		static string FindSrc()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (File.Exists(Path.Combine(d.FullName, "src", "Game.csproj"))) return Path.Combine(d.FullName, "src");
			}
			return Path.Combine(Directory.GetCurrentDirectory(), "src");
		}

		public static string dataPath { get { return s_dataPath; } }

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(s_persistentDataPath);
				return s_persistentDataPath;
			}
		}

		public static string temporaryCachePath
		{
			get
			{
				string path = s_persistentDataPath + "/Cache";
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// isEditor is always false in this stub, whereas Unity returns true when running inside
		/// the Editor. isPlaying below is likewise always true, while Unity gives false in the
		/// Editor outside Play mode.
		/// </summary>
		public static bool isEditor { get { return false; } }

		public static bool isPlaying { get { return true; } }

		/// <summary>
		/// This stub adds a setter, and ReadSettings resets the value to local-area reachability.
		/// In Unity this property is read-only and reports the device's real connection.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; }

		public static ThreadPriority backgroundLoadingPriority { get; set; }

		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { Host.QueueLevel(name, false, null); }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			Host.QueueLevel(levelName, false, op);
			return op;
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			Host.QueueLevel(levelName, true, op);
			return op;
		}

		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

		/// <summary>Sends OnApplicationQuit to every active object and saves PlayerPrefs (once).</summary>
		public static void Quit() { Host.Quit(); }
	}
}
