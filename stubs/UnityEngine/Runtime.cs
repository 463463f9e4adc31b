// Stand-in for Unity's Time, Input, Application, Screen, PlayerPrefs, Resources, TextAsset and Debug; the host
// (a test or the example) sets the input and the network state, and registers prefabs; only a test sets another phone.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static double now, realtime, levelLoadTime;
		static float scale = 1f;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
		public static float realtimeSinceStartup { get { return (float)realtime; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelLoadTime); } }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			realtime += dt;
			deltaTime = dt * scale;
			now += deltaTime;
		}

		internal static void LevelLoaded() { levelLoadTime = now; }

		internal static void Reset()
		{
			now = realtime = levelLoadTime = 0;
			scale = 1f;
			deltaTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			fixedDeltaTime = Engine.FrameTime;
		}
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3], mousePressed = new bool[3], mouseDown = new bool[3];
		static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; set; }
		public static bool anyKey { get { return held.Count > 0 || mouseHeld[0] || mouseHeld[1] || mouseHeld[2]; } }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }

		// host: a key pressed now is "down" during the next frame and held until released
		public static void PressKey(KeyCode key) { if (held.Add(key)) pressed.Add(key); }
		public static void ReleaseKey(KeyCode key) { held.Remove(key); }

		public static void SetMouseButton(int button, bool isDown)
		{
			if (isDown && !mouseHeld[button]) mousePressed[button] = true;
			mouseHeld[button] = isDown;
		}

		public static void SetTouches(params Vector2[] positions)
		{
			Touch[] next = new Touch[positions.Length];
			for (int i = 0; i < positions.Length; i++)
			{
				next[i] = new Touch { position = positions[i] };
			}
			touches = next;
		}

		internal static void BeginFrame()
		{
			down.UnionWith(pressed);
			pressed.Clear();
			for (int i = 0; i < 3; i++)
			{
				mouseDown[i] = mousePressed[i];
				mousePressed[i] = false;
			}
		}

		internal static void EndFrame()
		{
			down.Clear();
			Array.Clear(mouseDown, 0, 3);
		}

		internal static void Reset()
		{
			held.Clear(); pressed.Clear(); down.Clear();
			foreach (bool[] a in new[] { mouseHeld, mousePressed, mouseDown }) Array.Clear(a, 0, 3);
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; private set; } = RuntimePlatform.Android;
		/// <summary>
		/// Always false in this stub; Unity returns true when the game runs inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; private set; } = "";

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// The URL is only logged here; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL(" + url + ")"); }

		// tests only: run as an iPhone (never as the editor)
		public static void SetIPhonePlatform() { platform = RuntimePlatform.IPhonePlayer; }

		internal static void SetLoadedLevel(string name) { loadedLevelName = name; }

		internal static void Reset()
		{
			platform = RuntimePlatform.Android;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			loadedLevelName = "";
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, settable defaults stand in for the screen size here; Unity's Screen.width and
		/// height are read-only and report the real display size.
		/// </summary>
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the life of the process, so nothing here is written to
		/// disk, unlike Unity's PlayerPrefs, which persist between runs.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// host: what Resources.Load(path) returns; a GameObject registered here is an asset, not in the scene
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) go.asset = true;
			assets[path] = asset;
		}

		// host: a new, registered prefab named after the last path segment
		public static GameObject NewPrefab(string path)
		{
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			Register(path, go);
			return go;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (assets.TryGetValue(path, out Object asset)) return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			// Any texture request gets a new 4x4 Texture2D, even when no asset exists at that
			// path; Unity returns null for a missing resource.
			if (typeof(Texture).IsAssignableFrom(systemTypeInstance)) return new Texture2D(4, 4) { name = name };
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string dir = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, name + ".*"))
				if (Path.GetFileNameWithoutExtension(file) == name)
					return new TextAsset { name = name, text = File.ReadAllText(file), bytes = File.ReadAllBytes(file) };
			return null;
		}

		internal static void Clear() { assets.Clear(); }
	}

	public static class Debug
	{
		// every message logged since the last Engine.Reset (also printed to the console)
		public static readonly List<string> history = new List<string>();

		static void Write(string message)
		{
			history.Add(message);
			Console.WriteLine(message);
		}

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// The "Warning: " and "Error: " prefixes are added to the message text here; Unity keeps
		/// the text as given and marks the severity separately.
		/// </summary>
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
	}
}
