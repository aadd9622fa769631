// Stand-in for the Unity engine (not Unity's code): time, input, the application, the screen,
// PlayerPrefs (kept in a plain text file in the folder the program starts in) and the log.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Time
	{
		public static float timeScale { get; set; }
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		internal static int frameCount;

		static Time() { Reset(); }

		internal static void Reset()
		{
			timeScale = 1;
			deltaTime = time = timeSinceLevelLoad = 0;
			frameCount = 0;
		}

		internal static void Advance()
		{
			frameCount++;
			// Each step adds a fixed timeScale/60 s, e.g. 0.5/60 at half speed, where Unity
			// measures real time between frames.
			deltaTime = timeScale / 60f;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
	}

	public static class Input
	{
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static Vector3 acceleration { get; internal set; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		// No joystick on a phone.
		public static float GetAxis(string axisName) { return 0; }

		internal static void BeginFrame()
		{
			down = pending;
			pending = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			pending.Clear();
			down.Clear();
			acceleration = new Vector3();
		}
	}

	public class AsyncOperation
	{
		internal readonly int level;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal AsyncOperation(int level) { this.level = level; }

		// The load rises a quarter a frame up to 0.9, then the scene loads.
		internal bool Advance()
		{
			if (progress >= 0.9f)
			{
				progress = 1;
				isDone = true;
				return true;
			}
			progress = Mathf.Clamp(progress + 0.25f, 0, 0.9f);
			return false;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static NetworkReachability internetReachability { get; internal set; }

		static Application() { Reset(); }
		/// <summary>
		/// Reachability is a set value, LAN after Reset, not read from the device as in Unity.
		/// </summary>
		internal static void Reset() { internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoadAsync(index); }
		// Opens nothing: the address is written out.
		public static void OpenURL(string url) { Engine.Output("[url] " + url); }

		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.Output("[app] quit");
			Engine.quitRequested = true;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout { get; set; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;
		static string FilePath { get { return Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Data
		{
			get
			{
				if (data == null)
				{
					data = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) data[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
				}
				return data;
			}
		}

		/// <summary>
		/// All values are strings here, so GetInt parses any key's text, where Unity returns the
		/// default for a string or float key.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return int.TryParse(Get(key), out value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void Save() { File.WriteAllLines(FilePath, Data.Select(p => p.Key + "=" + p.Value)); }

		internal static string Get(string key)
		{
			string value;
			return Data.TryGetValue(key, out value) ? value : null;
		}
		internal static void Set(string key, string value) { Data[key] = value; }
		internal static void Forget() { data = null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
	}
}
