// Stand-in for the Unity engine (outside code, not rebuilt): Time, Debug, Camera, PlayerPrefs (kept
// in a text file), Resources, audio (recorded, never played), Application and the Android SDK bridge
// (AndroidJavaObject: calls are recorded, a purchase is always answered "unpaid").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float realtimeSinceStartup => unscaledTime;
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		/// <summary>Where log lines go; null (the default) drops them.</summary>
		public static TextWriter output;

		public static void Log(object message) => output?.WriteLine(message);
		public static void LogWarning(object message) => output?.WriteLine("Warning: " + message);
		public static void LogError(object message) => output?.WriteLine("Error: " + message);
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;

		/// <summary>The first active, enabled camera tagged "MainCamera", else null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.components)
					if (c is Camera cam && cam.isActiveAndEnabled && cam.CompareTag("MainCamera"))
						return cam;
				return null;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
			return transform.position + transform.rotation * local;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;
		static bool loaded;

		/// <summary>The file the values live in; setting it loads from that file.</summary>
		public static string path
		{
			get { return file ??= Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string env && env != "" ? env : Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
			set
			{
				file = value;
				Load();
			}
		}

		static void Load()
		{
			values.Clear();
			loaded = true;
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				if (parts[0] == "i" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
					values[key] = i;
				else if (parts[0] == "f" && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
					values[key] = f;
				else if (parts[0] == "s")
					values[key] = value;
			}
		}

		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (dir != null)
				Directory.CreateDirectory(dir);
			File.WriteAllText(path, text.ToString(), Encoding.UTF8);
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length)
				{
					sb.Append(s[i]);
					continue;
				}
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		static T Get<T>(string key, T defaultValue)
		{
			if (!loaded)
				Load();
			return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}

		static void Set(string key, object value)
		{
			if (!loaded)
				Load();
			values[key] = value;
			Save();
		}

		public static int GetInt(string key) => Get(key, 0);
		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static float GetFloat(string key) => Get(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
		public static string GetString(string key) => Get(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static bool HasKey(string key) => Get<object>(key, null) != null;

		public static void DeleteKey(string key)
		{
			if (!loaded)
				Load();
			if (values.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			loaded = true;
			values.Clear();
			Save();
		}
	}

	public class AudioClip : Object
	{
	}

	public static class Resources
	{
		/// <summary>Missing art and sound: a blank placeholder named path (a GameObject comes back as a prefab).</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(GameObject) || typeof(Component).IsAssignableFrom(typeof(T)))
			{
				GameObject go = new GameObject(path);
				Engine.MakePrefab(go);
				return typeof(T) == typeof(GameObject) ? (T)(Object)go : (T)(Object)go.AddComponent(typeof(T));
			}
			T asset = (T)Activator.CreateInstance(typeof(T), true);
			asset.name = path;
			return asset;
		}

		public static Object Load(string path) => Load<Object>(path);
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>The clip names that would have been heard, in order.</summary>
		public static List<string> history = new List<string>();

		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		bool Audible => AudioListener.volume > 0f && !mute;

		public void Play()
		{
			isPlaying = true;
			if (Audible && clip != null)
				history.Add(clip.name);
		}

		public void Stop() => isPlaying = false;

		public void PlayOneShot(AudioClip oneShot)
		{
			if (Audible && oneShot != null)
				history.Add(oneShot.name);
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static bool isPlaying = true;

		public static void LoadLevel(string name) => loadedLevelName = name;
	}

	public class AndroidJavaObject : IDisposable
	{
		/// <summary>Every Call, as "methodName(arg1,arg2,...)".</summary>
		public static List<string> calls = new List<string>();

		readonly string receiver;

		public AndroidJavaObject(string className, params object[] args)
		{
			if (args != null && args.Length > 0 && args[0] is string name)
				receiver = name;
		}

		public void Call(string methodName, params object[] args)
		{
			List<string> parts = new List<string>();
			foreach (object a in args ?? new object[0])
				parts.Add(Convert.ToString(a, CultureInfo.InvariantCulture));
			calls.Add(methodName + "(" + string.Join(",", parts) + ")");
			if (methodName == "Pay" && receiver != null)
				GameObject.Find(receiver)?.SendMessage("OnPayResult", "unpaid");
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default;
		}

		public void Dispose()
		{
		}
	}
}
