// Stand-in for Unity 4's UnityEngine, written for this project (not Unity's code): animator
// parameters, sound, input, screen, time, the log, gizmos and the immediate-mode GUI. Nothing is
// rendered or played: the host reads back what was drawn and played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Animator : Component {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public bool GetBool(string name) { return bools.GetValueOrDefault(name); }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public float GetFloat(string name) { return floats.GetValueOrDefault(name); }
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) { Host.sounds.Add(clip.name); }
	}

	/// <summary>A blank placeholder with a name.</summary>
	public class AudioClip : Object { }

	/// <summary>A blank placeholder with a name.</summary>
	public class Texture2D : Object { }

	public class Camera : Component {
		public static Camera main {
			get { return Host.Parts<Camera>().FirstOrDefault(camera => camera.tag == "MainCamera"); }
		}
	}

	public static class Screen {
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool showCursor = true;
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		/// <summary>Builds scene index of the build order at the end of the frame.</summary>
		public static void LoadLevel(int index) { Host.levelToLoad = index; }
		public static void Quit() { Host.quit = true; }
	}

	public static class Input {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
		public static float GetAxis(string axisName) { return axes.GetValueOrDefault(axisName); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
	}

	public static class Time {
		public static float deltaTime { get { return 1 / 60f; } }
		/// <summary>Seconds since the first scene was loaded (for the host).</summary>
		public static float time { get { return Host.frame / 60f; } }
	}

	/// <summary>Writes to standard error, as a player's log.</summary>
	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { Host.lines.Add((from, to, color)); }
	}

	/// <summary>Records what is drawn; a button returns true in the frame that the host clicks it.</summary>
	public static class GUI {
		public static void Label(Rect position, string text) { Host.drawn.Add(text); }
		public static void Box(Rect position, string text) { Host.drawn.Add(text); }
		public static void DrawTexture(Rect position, Texture2D image) { Host.drawn.Add(image.name); }
		public static bool Button(Rect position, string text) {
			Host.drawn.Add(text);
			return text == Host.click;
		}
	}
}
