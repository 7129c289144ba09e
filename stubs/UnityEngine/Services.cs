// Stand-in for Unity's engine services (UnityEngine): time, screen, input, camera, log, settings.
// The host sets the input state before each frame; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Both steps are fixed at 0.02 seconds, and Time.time moves only when Host.Frame runs; in
		/// Unity deltaTime follows the real frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Input
	{
		public static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		public static bool mouseHeld;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		static bool lastMouse;

		public static int touchCount { get { return touches.Length; } }
		public static bool GetKey(KeyCode key) { return heldKeys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return heldKeys.Contains(key) && !lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !heldKeys.Contains(key) && lastKeys.Contains(key); }
		/// <summary>
		/// Only button 0 is modelled, so any other button always reads as not held.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !lastMouse; }

		/// <summary>"Horizontal" from the arrows and A/D, without Unity's smoothing.</summary>
		public static float GetAxis(string axisName)
		{
			// Every axis except Horizontal reads 0 here, while Unity reads any axis set up in its
			// input settings and throws for one that is not.
			if (axisName != "Horizontal") return 0;
			return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
		}

		internal static void EndFrame()
		{
			lastKeys = new HashSet<KeyCode>(heldKeys);
			lastMouse = mouseHeld;
		}
	}

	/// <summary>An orthographic camera: the view is 2 x orthographicSize high around its position.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get { return Host.objects.Where(g => g.inScene && g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class QualitySettings
	{
		static int level = 5;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = Math.Max(0, Math.Min(5, index));
			Debug.Log("Quality level " + level);
		}
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Fatality", "Hole", "Body" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Keeps this frame's labels for the host to print.</summary>
	public static class GUI
	{
		public static List<string> labels = new List<string>();
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}

	/// <summary>Ints kept in a small key=value file, so settings last to the next start.</summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Path.GetTempPath(), "playerprefs.txt");
		internal static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs()
		{
			if (prefs == null)
				prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			return prefs;
		}

		public static int GetInt(string key, int defaultValue) { int v; return Prefs().TryGetValue(key, out v) ? v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static void SetInt(string key, int value) { Prefs()[key] = value; Save(); }
		public static void Save() { File.WriteAllLines(path, Prefs().Select(p => p.Key + "=" + p.Value)); }
	}
}
