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
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		/// <summary>Where log lines go; null (the default) drops them.</summary>
		public static TextWriter output;

		public static void Log(object message) => output?.WriteLine(message);
		public static void LogError(object message) => output?.WriteLine("Error: " + message);
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;

		/// <summary>
		/// Always maps as an orthographic view, whatever the projection; Unity's Camera also
		/// handles perspective cameras.
		/// </summary>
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
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;
		static bool loaded;

		/// <summary>The file the values live in; setting it loads from that file.</summary>
		public static string path
		{
			get { return file ??= Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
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
				if (parts.Length == 3 && parts[0] == "s")
					values[Unescape(parts[1])] = Unescape(parts[2]);
			}
		}

		static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in values)
				text.Append("s\t").Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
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

		public static string GetString(string key)
		{
			if (!loaded)
				Load();
			return values.TryGetValue(key, out string v) ? v : "";
		}

		public static void SetString(string key, string value)
		{
			if (!loaded)
				Load();
			values[key] = value ?? "";
			// Writes the file on every SetString, whereas Unity keeps the values in memory until
			// PlayerPrefs.Save or quit.
			Save();
		}

		public static bool HasKey(string key)
		{
			if (!loaded)
				Load();
			return values.ContainsKey(key);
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
		/// <summary>Missing sound: a blank placeholder named path.</summary>
		public static T Load<T>(string path) where T : Object
		{
			// Never gives null, unlike Unity, which returns null when no asset exists at path.
			T asset = (T)Activator.CreateInstance(typeof(T), true);
			asset.name = path;
			return asset;
		}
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

		public bool isPlaying { get; private set; }

		bool Audible => AudioListener.volume > 0f;

		public void Play()
		{
			isPlaying = true;
			// A clip played while the volume is 0 is not recorded, though Unity's Play still
			// starts it.
			if (Audible && clip != null)
				history.Add(clip.name);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (Audible && oneShot != null)
				history.Add(oneShot.name);
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		/// <summary>
		/// Only records the name; Unity would load that scene.
		/// </summary>
		public static void LoadLevel(string name) => loadedLevelName = name;
	}

	public class AndroidJavaObject
	{
		/// <summary>Every Call, as "methodName(arg1,arg2,...)".</summary>
		public static List<string> calls = new List<string>();

		readonly string receiver;

		/// <summary>
		/// className is ignored; Unity creates a Java object of that class.
		/// </summary>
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
	}
}
