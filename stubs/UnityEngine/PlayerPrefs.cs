// Stand-in for UnityEngine.PlayerPrefs (Unity 4 engine): kept in <persistentDataPath>/PlayerPrefs.json, a flat
// JSON object (ints as integers, floats with a decimal point, strings); loaded at first use, saved on Save/quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		PlayerPrefs() { }

		static Dictionary<string, object> s_values;

		/// <summary>
		/// Values are kept in this JSON file under the persistent data path. Unity keeps
		/// PlayerPrefs in the platform's own store, such as the registry on Windows.
		/// </summary>
		static string FilePath { get { return Application.persistentDataPath + "/PlayerPrefs.json"; } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values == null) Load();
				return s_values;
			}
		}

		static void Load()
		{
			s_values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
				{
					foreach (JsonProperty p in doc.RootElement.EnumerateObject())
					{
						JsonElement v = p.Value;
						if (v.ValueKind == JsonValueKind.String) s_values[p.Name] = v.GetString();
						else if (v.ValueKind == JsonValueKind.Number)
						{
							string raw = v.GetRawText();
							int i;
							if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) s_values[p.Name] = i;
							else s_values[p.Name] = (float)v.GetDouble();
						}
						else if (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) s_values[p.Name] = v.GetBoolean() ? 1 : 0;
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogError("PlayerPrefs: could not read " + FilePath + ": " + e.Message);
			}
		}

		/// <summary>Forgets the loaded values (Host.Reset); the file is read again at next use.</summary>
		internal static void ClearCache() { s_values = null; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			if (!Values.TryGetValue(key, out v)) return defaultValue;
			if (v is float) return (float)v;
			if (v is int) return (int)v;
			return defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void Save()
		{
			if (s_values == null) return;
			using (MemoryStream ms = new MemoryStream())
			{
				JsonWriterOptions options = new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
				using (Utf8JsonWriter w = new Utf8JsonWriter(ms, options))
				{
					w.WriteStartObject();
					foreach (KeyValuePair<string, object> kv in s_values)
					{
						if (kv.Value is int) w.WriteNumber(kv.Key, (int)kv.Value);
						else if (kv.Value is float)
						{
							w.WritePropertyName(kv.Key);
							w.WriteRawValue(FloatText((float)kv.Value));
						}
						else w.WriteString(kv.Key, (string)kv.Value);
					}
					w.WriteEndObject();
				}
				File.WriteAllBytes(FilePath, ms.ToArray());
			}
		}

		static string FloatText(float f)
		{
			if (float.IsNaN(f) || float.IsInfinity(f)) f = 0f;
			string s = f.ToString("R", CultureInfo.InvariantCulture);
			return s.IndexOfAny(new[] { '.', 'E', 'e' }) < 0 ? s + ".0" : s;
		}

		/// <summary>The stored value as text (the start's `prefs` command), or null when the key is not set.</summary>
		public static string Raw(string key)
		{
			object v;
			if (!Values.TryGetValue(key, out v)) return null;
			if (v is float) return FloatText((float)v);
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}
	}
}
