// Stand-in for the Unity engine's services (not the engine itself): time, settings kept in a text file, scene loading,
// screen, input and the immediate-mode GUI, which draws nothing and records what OnGUI drew for Host.screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time;
		// Each frame lasts 1/60 s of real time.
		public static float deltaTime => timeScale / 60f;
	}

	public static class Debug
	{
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	// Kept in the file that PLAYERPREFS_FILE names, PlayerPrefs.txt by default, a "key<TAB>value" line each.
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
			if (file != path)
			{
				path = file;
				values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(f => f[0], f => f[1]) : new Dictionary<string, string>();
			}
			return values;
		}

		public static string GetString(string key) { return Values().TryGetValue(key, out var value) ? value : ""; }
		public static int GetInt(string key) { int.TryParse(GetString(key), out int value); return value; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
			File.WriteAllLines(path, values.Select(v => v.Key + "\t" + v.Value));
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// The scene is replaced at the end of the frame.
		public static void LoadLevel(string name)
		{
			Host.loading = name;
			Host.loadDelay = 0;
		}
		public static void LoadLevel(int index) { LoadLevel(Host.SceneName(index)); }

		// Loads a frame later than LoadLevel, so the frame that asks for it and the next one still draw.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			Host.loadDelay = 1;
			return new AsyncOperation();
		}

		public static void OpenURL(string url) { Console.WriteLine("Opened " + url); }

		public static void Quit()
		{
			Console.WriteLine("Quit");
			Host.quit = true;
		}
	}

	public enum ScreenOrientation { Landscape, LandscapeRight }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 800;
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public enum TouchPhase { Began, Moved }
	public enum KeyCode { Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	// Holds the input that Host queued for the current frame.
	public static class Input
	{
		internal static bool mouseDown;
		internal static KeyCode? keyUp;
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static int touchCount => touches.Length;
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyUp(KeyCode key) { return keyUp == key; }
	}

	public class GUIStyleState { }

	public class GUIStyle
	{
		public string name;
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;

		// True in the frame in which Host presses the Nth button drawn with this style.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Host.drawing.Add("button " + style.name);
			if (style.name != Host.pressStyle || --Host.pressCount > 0) return false;
			Host.pressStyle = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Host.drawing.Add("label " + text); }
		public static void DrawTexture(Rect position, Texture image) { Host.drawing.Add("texture " + image.name); }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Host.drawing.Add("scroll " + scrollPosition.x + " " + scrollPosition.y);
			return scrollPosition;
		}
		public static void EndScrollView() { }
	}
}
