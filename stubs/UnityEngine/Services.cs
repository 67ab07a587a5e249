// Stand-in for the Unity engine: time, application and scenes, input fed by the host, logging,
// PlayerPrefs kept in a file, Resources, screen and device information.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Internal;

namespace UnityEngine
{
	public static class Time
	{
		internal static float fixedAccumulator;
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Unlike Unity, which smooths deltaTime over recent frames, this stub gives the last
		/// frame's deltaTime unchanged.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// Unity's fixedTime moves in fixedDeltaTime steps with the fixed updates; here it is
		/// always equal to time.
		/// </summary>
		public static float fixedTime { get { return time; } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;

		internal static void Advance(float seconds)
		{
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
			realtimeSinceStartup += seconds;
			frameCount++;
		}

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = fixedAccumulator = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static string absoluteURL { get { return ""; } }
		public static string srcValue { get { return ""; } }
		public static bool isQuitting { get; internal set; }

		static string dataPath;

		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
					dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "persistent");
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; PlayerPrefs.Forget(); }
		}

		public static void LoadLevel(string name) { Player.LoadLevel(name); }
		public static void LoadLevel(int index) { Player.LoadLevel(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return Player.LoadLevel(name); }

		public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }

		/// <summary>
		/// Unlike Unity, where Quit ends the player, this stub only logs, sets isQuitting, sends
		/// OnApplicationQuit and saves the prefs, and the process keeps running.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("[Quit]");
			isQuitting = true;
			Player.SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		Escape = 27, Mouse0 = 323
	}

	public static class Input
	{
		static readonly List<Touch> frameTouches = new List<Touch>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		/// <summary>The text typed in this frame.</summary>
		public static string inputString { get; private set; } = "";
		public static int touchCount { get { return frameTouches.Count; } }

		public static Touch GetTouch(int index) { return frameTouches[index]; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }

		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Fire1": return GetMouseButton(0) ? 1f : 0f;
				default: return 0f;
			}
		}

		/// <summary>The host's touch for the next frame (the mouse follows the first finger).</summary>
		public static void FeedTouch(Vector2 position, TouchPhase phase)
		{
			frameTouches.Clear();
			frameTouches.Add(new Touch { position = position, phase = phase });
			mousePosition = position;
			if (phase == TouchPhase.Began) FeedKey(KeyCode.Mouse0, true);
			if (phase == TouchPhase.Ended) FeedKey(KeyCode.Mouse0, false);
		}

		/// <summary>The host's typed text for the next frame.</summary>
		public static void FeedText(string text) { inputString = text ?? ""; }

		public static void FeedKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed) held.Remove(key);
		}

		internal static void EndFrame()
		{
			down.Clear();
			inputString = "";
			frameTouches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < frameTouches.Count; i++)
			{
				var t = frameTouches[i];
				t.phase = TouchPhase.Stationary;
				frameTouches[i] = t;
			}
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// The context object is ignored here.
		/// </summary>
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Forget() { values = null; }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return values;
			}
		}

		/// <summary>
		/// Each write goes to the file at once, where Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }

		static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue) { int v; return int.TryParse(Get(key), out v) ? v : defaultValue; }

		public static float GetFloat(string key, float defaultValue)
		{
			float v;
			return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }

		public static void Save()
		{
			if (values == null) return;
			File.WriteAllLines(FilePath, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}
	}

	public class TextAsset : Object
	{
		internal byte[] data;
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			var prefab = Player.LoadPrefab(path);
			if (prefab != null && systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return prefab;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				var file = FindText(path);
				if (file != null) return new TextAsset { data = File.ReadAllBytes(file), objectName = Path.GetFileName(path) };
			}
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(TextAsset)) return null;
			// Unity's Resources.Load gives null for an asset it cannot find; for a type other than
			// Object, GameObject or TextAsset this stub gives a blank instance instead, one per
			// type and path, and returns that same instance on later loads.
			Object blank;
			string key = systemTypeInstance.FullName + ":" + path;
			if (!placeholders.TryGetValue(key, out blank))
			{
				blank = (Object)Activator.CreateInstance(systemTypeInstance, true);
				blank.objectName = Path.GetFileName(path);
				placeholders[key] = blank;
			}
			return blank;
		}

		static string FindText(string path)
		{
			foreach (var dir in Directory.GetDirectories(AppContext.BaseDirectory, "Resources", SearchOption.AllDirectories))
				foreach (var ext in new[] { ".txt", ".json", ".bytes", ".xml", ".csv" })
				{
					var file = Path.Combine(dir, path + ext);
					if (File.Exists(file)) return file;
				}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum DeviceType { Desktop }

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string deviceModel { get { return "PC"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string deviceUniqueIdentifier { get { return Environment.MachineName.GetHashCode().ToString("x8"); } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
		public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static string graphicsDeviceName { get { return "none"; } }
		public static string graphicsDeviceVendor { get { return "none"; } }
		public static int graphicsDeviceID { get { return 0; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static string graphicsDeviceVersion { get { return "none"; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static int graphicsPixelFillrate { get { return 0; } }
		public static bool supportsShadows { get { return false; } }
		public static bool supportsRenderTextures { get { return false; } }
		public static bool supportsImageEffects { get { return false; } }
		public static int supportedRenderTargetCount { get { return 0; } }
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsGyroscope { get { return false; } }
		public static bool supportsLocationService { get { return false; } }
		public static bool supportsVibration { get { return false; } }
	}

	public static class Handheld
	{
		/// <summary>
		/// This body is empty, where Unity vibrates a handheld device.
		/// </summary>
		public static void Vibrate() { }
	}
}
