// A stand-in for Unity's engine (UnityEngine): time, screen, input, settings and asset loading, set by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
		public static bool lockCursor;
		public static bool showCursor = true;
	}

	public static class iPhoneKeyboard
	{
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
		public static bool autorotateToLandscapeRight;
		public static bool autorotateToLandscapeLeft;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; }
		public static bool isLoadingLevel { get; internal set; }

		// The level is built at the end of the frame.
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel: " + name);
			Host.LevelsAsked.Add(name);
			Host.pendingLevel = name;
			isLoadingLevel = true;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		/// <summary>
		/// Every touch made here has fingerId 0, so fingers can't be told apart by id as they can
		/// on a device.
		/// </summary>
		public Touch(float x, float y, TouchPhase phase) { fingerId = 0; position = new Vector2(x, y); this.phase = phase; }
	}

	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> keysDown = new HashSet<string>();
		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches { get; internal set; }
		/// <summary>
		/// An axis never set reads 0 in this stub, while Unity throws an ArgumentException for an
		/// axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		/// <summary>
		/// An unknown key name reads false here, while Unity throws an ArgumentException for a key
		/// name it does not know.
		/// </summary>
		public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
	}

	// Kept in memory: a new process is a fresh install.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Host.Logged.Add(line);
			if (Host.Echo)
				Console.WriteLine(line);
		}
	}

	// Editor only: draws nothing.
	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { }
	}

	// Reads the placeholder assets shipped beside the build in Resources/: a .png gives a blank
	// Texture2D, a .mat a Material, a .prefab an off-scene GameObject with the components its
	// lines name. A missing path gives null.
	public static class Resources
	{
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset))
				return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".png"))
				asset = new Texture2D(1, 1) { name = name };
			else if (File.Exists(file + ".mat"))
				asset = new Material { name = name };
			else if (File.Exists(file + ".prefab"))
			{
				GameObject prefab = new GameObject(name, false);
				foreach (string line in File.ReadAllLines(file + ".prefab").Select(l => l.Trim()).Where(l => l.Length > 0))
					prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(line) ?? a.GetType("UnityEngine." + line)).First(t => t != null));
				asset = prefab;
			}
			if (asset != null)
				loaded[path] = asset;
			return asset;
		}
	}
}
