// Stand-in for the Unity 4 engine (namespace UnityEngine), part 4: screen, input, time, logging,
// PlayerPrefs (in memory), levels and URLs, sound, GUI labels and Android calls. The host sets the
// screen and input; what would reach the device (labels, debug lines, URLs, Android calls) is kept
// for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static int buttonDown = -1;
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetMouseButtonDown(int button)
		{
			return button == buttonDown;
		}

		/// <summary>
		/// An axis name with no entry gives 0 in this stub, where Unity throws an ArgumentException
		/// for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		// A button is held while its axis is off zero.
		public static bool GetButton(string buttonName)
		{
			return GetAxis(buttonName) != 0;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
		public static int frameCount;
	}

	public static class Debug
	{
		public static List<Vector3[]> lines = new List<Vector3[]>();

		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
			lines.Add(new Vector3[] { start, end });
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static string GetString(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static string openedURL;

		/// <summary>
		/// This stub only records the name, where Unity replaces the current scene with the named
		/// level.
		/// </summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public static class GUI
	{
		public static List<string> labels = new List<string>();

		/// <summary>
		/// The position and style are ignored and nothing is drawn, where Unity draws the text in
		/// the given rectangle.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			labels.Add(text);
		}
	}

	public class AndroidJavaClass
	{
		public static List<string> calls = new List<string>();
		string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			calls.Add(className + "." + methodName);
		}
	}
}
