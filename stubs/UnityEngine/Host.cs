// A stand-in for Unity's engine (UnityEngine): the host's side of it, for the example and the tests.
// It builds the registered scenes, runs the frames (Start, FixedUpdate, Update, LateUpdate, OnGUI),
// and takes the input that a device would give.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
		internal static string pendingLevel;
		internal static string click;
		internal static Vector2? tap;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<MonoBehaviour> pendingAwake;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedTimeLeft;

		/// <summary>What Debug.Log was given, the levels asked for, and what the last frame's OnGUI drew.</summary>
		public static List<string> Logged = new List<string>();
		public static List<string> LevelsAsked = new List<string>();
		public static List<GUIRecord> Drawn = new List<GUIRecord>();
		/// <summary>Prints each logged line to standard output as well.</summary>
		public static bool Echo;

		/// <summary>A fresh engine: no objects, scenes, settings or input; time at 0; an Android device.</summary>
		public static void Reset(int width, int height)
		{
			objects.Clear();
			delayedDestroys.Clear();
			scenes.Clear();
			pendingLevel = null;
			click = null;
			tap = null;
			pendingAwake = null;
			fixedTimeLeft = 0f;
			Logged.Clear();
			LevelsAsked.Clear();
			Drawn.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.fixedDeltaTime = 0.02f;
			Time.timeScale = 1f;
			Screen.width = width;
			Screen.height = height;
			Application.platform = RuntimePlatform.Android;
			Application.isLoadingLevel = false;
			Input.acceleration = new Vector3(0f, 0f, -1f);
			Input.touches = new Touch[0];
			Input.axes.Clear();
			Input.keysDown.Clear();
			PlayerPrefs.values.Clear();
			Physics.gravity = new Vector3(0f, -9.81f, 0f);
			Random.source = new System.Random(0);
			Resources.loaded.Clear();
			GUI.enabled = true;
			GUI.skin = null;
			AndroidDevice.Reset();
		}

		public static RuntimePlatform Platform { get { return Application.platform; } set { Application.platform = value; } }
		public static Vector3 Acceleration { get { return Input.acceleration; } set { Input.acceleration = value; } }
		/// <summary>The fingers down; a Began touch turns Stationary after a frame, an Ended one goes.</summary>
		public static Touch[] Touches { get { return Input.touches; } set { Input.touches = value; } }
		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }
		/// <summary>The key reads as pressed in the next frame.</summary>
		public static void PressKey(string name) { Input.keysDown.Add(name); }
		/// <summary>An enabled Button with this text returns true once in the next frame's OnGUI.</summary>
		public static void Click(string text) { click = text; }
		/// <summary>A tap at this point (GUI coordinates, origin top-left) presses the enabled Button whose rectangle holds it in the next frame's OnGUI.</summary>
		public static void ClickAt(float x, float y) { tap = new Vector2(x, y); }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Builds objects as a scene load does: every Awake runs once all of them exist.</summary>
		public static void Build(Action build)
		{
			List<MonoBehaviour> outer = pendingAwake;
			pendingAwake = new List<MonoBehaviour>();
			try { build(); }
			finally
			{
				List<MonoBehaviour> built = pendingAwake;
				pendingAwake = outer;
				foreach (MonoBehaviour b in built)
					Awake(b);
			}
		}

		/// <summary>Loads a level at once: the objects not kept on load go, and its scene is built.</summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.keptOnLoad)
					Object.Destroy(g);
			Action build;
			if (scenes.TryGetValue(name, out build))
				Build(build);
			Application.isLoadingLevel = false;
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (pendingAwake != null)
				pendingAwake.Add(b);
			else if (!b.destroyed)
				Call(b, "Awake", null);
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.destroyed && b.gameObject.active && b.enabled && objects.Contains(g))
						yield return b;
				}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Running())
				if (b.started)
					Call(b, message, null);
		}

		/// <summary>One frame of dt seconds at the current timeScale.</summary>
		public static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Running())
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			if (Time.fixedDeltaTime > 0f)
			{
				float frameDelta = Time.deltaTime;
				fixedTimeLeft += frameDelta;
				while (Time.fixedDeltaTime > 0f && fixedTimeLeft + 1e-5f >= Time.fixedDeltaTime)
				{
					fixedTimeLeft -= Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					Each("FixedUpdate");
				}
				Time.deltaTime = frameDelta;
			}
			else
				fixedTimeLeft = 0f;
			Each("Update");
			foreach (GameObject g in objects.ToArray())
				foreach (Animation a in g.components.OfType<Animation>())
					a.Advance(Time.deltaTime);
			Each("LateUpdate");
			Drawn.Clear();
			GUI.enabled = true;
			Each("OnGUI");
			click = null;
			tap = null;
			foreach (KeyValuePair<float, Object> d in delayedDestroys.ToArray())
				if (Time.time >= d.Key)
				{
					delayedDestroys.Remove(d);
					Object.Destroy(d.Value);
				}
			Input.keysDown.Clear();
			Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => t.phase == TouchPhase.Began ? new Touch(t.position.x, t.position.y, TouchPhase.Stationary) : t).ToArray();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		public static void Frames(int count, float dt)
		{
			for (int i = 0; i < count; i++)
				Frame(dt);
		}

		/// <summary>Every object is told the application quits.</summary>
		public static void Quit()
		{
			foreach (GameObject g in objects.ToArray())
				g.SendMessage("OnApplicationQuit");
		}

		/// <summary>The live objects, for the host to look at.</summary>
		public static GameObject[] Objects { get { return objects.ToArray(); } }

		// The method of that name, whatever its visibility, with the argument where it takes one.
		internal static void Call(Component target, string name, object arg)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + name + (arg != null ? "/1" : "/0");
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => arg != null ? x.GetParameters().Length : -x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			if (m == null)
				return;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
