// Stand-in for UnityEngine.WWW (Unity 4 engine): file:// URLs and the Android form jar:file://<dataPath>!/assets/X
// (read from <dataPath>/StreamingAssets/X) are read at once; http:// is a real request, sent to the GAME_SERVER
// setting in place of the URL's scheme, host and port; while one is on its way the frames keep to the wall clock.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		/// <summary>http requests on their way; while there are any, each frame lasts its 0.02 s of wall clock,
		/// so a server is given the time the game's own timeouts (counted in frames) allow it.</summary>
		static int s_pending;
		static readonly System.Diagnostics.Stopwatch s_clock = System.Diagnostics.Stopwatch.StartNew();
		static long s_lastFrameMs;

		static WWW()
		{
			Host.OnFrame += delegate
			{
				if (Volatile.Read(ref s_pending) > 0)
				{
					long wait = (long)(Time.FrameStep * 1000) - (s_clock.ElapsedMilliseconds - s_lastFrameMs);
					if (wait > 0) Thread.Sleep((int)wait);
				}
				s_lastFrameMs = s_clock.ElapsedMilliseconds;
			};
		}

		readonly string m_url;
		byte[] m_bytes = new byte[0];
		string m_error;
		volatile bool m_done;
		AssetBundle m_bundle;
		bool m_bundleRead;

		public WWW(string url)
		{
			m_url = url ?? "";
			threadPriority = ThreadPriority.Normal;
			if (m_url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || m_url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				Request(ToServer(m_url));
			else
				ReadFile(LocalPath(m_url));
		}

		/// <summary>The URL with its scheme, host and port replaced by the GAME_SERVER setting.</summary>
		internal static string ToServer(string url)
		{
			Uri u = new Uri(url);
			return Application.gameServer + u.PathAndQuery;
		}

		internal static string LocalPath(string url)
		{
			string path = url;
			if (path.StartsWith("jar:file://"))
			{
				path = path.Substring("jar:file://".Length);
				int bang = path.IndexOf("!/assets");
				if (bang >= 0) path = path.Substring(0, bang) + "/StreamingAssets" + path.Substring(bang + "!/assets".Length);
			}
			else if (path.StartsWith("file://"))
			{
				path = path.Substring("file://".Length);
			}
			if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);   // file:///C:/...
			else if (path.StartsWith("//")) path = "/" + path.TrimStart('/');
			return path;
		}

		void ReadFile(string path)
		{
			try
			{
				m_bytes = File.ReadAllBytes(path);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
			{
				m_error = "Couldn't open file " + path;
			}
			m_done = true;
		}

		void Request(string url)
		{
			Interlocked.Increment(ref s_pending);
			s_client.GetAsync(url).ContinueWith((Task<HttpResponseMessage> t) =>
			{
				try
				{
					if (t.IsFaulted || t.IsCanceled)
						m_error = t.Exception != null ? t.Exception.GetBaseException().Message : "Request timed out";
					else if (!t.Result.IsSuccessStatusCode)
						m_error = (int)t.Result.StatusCode + " " + t.Result.ReasonPhrase;
					else
						m_bytes = t.Result.Content.ReadAsByteArrayAsync().Result;
				}
				catch (Exception e)
				{
					m_error = e.GetBaseException().Message;
				}
				m_done = true;
				Interlocked.Decrement(ref s_pending);
			});
		}

		public string url { get { return m_url; } }

		public bool isDone { get { return m_done; } }

		public float progress { get { return m_done ? 1f : 0f; } }

		public string error { get { return m_done ? m_error : null; } }

		public byte[] bytes { get { return m_done && m_error == null ? m_bytes : new byte[0]; } }

		public string text { get { return TextAsset.Decode(bytes); } }

		public ThreadPriority threadPriority { get; set; }

		/// <summary>The bundle in a downloaded *.assetbundle (JSON, see AssetBundle); null for other files.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (!m_bundleRead && m_done && m_error == null)
				{
					m_bundleRead = true;
					string path = m_url.Split('?')[0];
					if (path.EndsWith(".assetbundle", StringComparison.OrdinalIgnoreCase)) m_bundle = AssetBundle.FromBytes(m_bytes, path);
				}
				return m_bundle;
			}
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D();
				t.name = Path.GetFileNameWithoutExtension(m_url);
				return t;
			}
		}

		public void Dispose() { }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
	}
}
