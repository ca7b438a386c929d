/*
 * Drives the scenes from standard input: after loading the first scene and running one frame, it
 * reads lines until input ends or the game quits. Each recognised command moves the host on or
 * lists gizmo lines, then prints the state; any other line prints a usage hint only.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part: builds the scenes in build order, loads the first, and runs the frames on
/// commands from standard input, printing the screen after each.
/// </summary>
public static class Program {
	public static void Main() {
		// This also covers floats printed by plain concatenation, such as the gizmo colour, which
		// would otherwise use the machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Host.Load(0);
		// This first frame runs every Start and OnGUI before the first print.
		Host.Frame();
		Print();
		string line;
		while(!Host.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
			string command = words.FirstOrDefault(), rest = string.Join(" ",words.Skip(1));
			float value;
			bool number = float.TryParse(words.LastOrDefault(),NumberStyles.Float,CultureInfo.InvariantCulture,out value);
			if(command == "click" && words.Length > 1) {
				Host.Click(rest);
			} else if(command == "hold" && words.Length > 2 && number) {
				// The axis name is every word between the command and the value, so "hold Mouse X
				// 0.5" holds "Mouse X" at 0.5.
				Host.Hold(string.Join(" ",words.Skip(1).SkipLast(1)),value);
			} else if(command == "press" && words.Length > 1) {
				Host.Press(rest);
			} else if(command == "wait" && words.Length == 2 && number) {
				Host.Run(value);
			} else if(command == "gizmos" && words.Length == 1) {
				foreach(var drawn in Host.DrawGizmos()) {
					Console.WriteLine("gizmo line " + Show(drawn.from) + " to " + Show(drawn.to) + ", colour " + drawn.color.r + " " + drawn.color.g + " " + drawn.color.b);
				}
			} else {
				Console.WriteLine("\"" + line + "\" is not a command; use click, hold, press, wait or gizmos");
				// Skipping Print means no state follows the hint.
				continue;
			}
			Print();
		}
	}

	static void Print() {
		Console.WriteLine("time " + Time.time.ToString("0.00") + ", scene " + Application.loadedLevel + ", cursor " + (Screen.showCursor ? "shown" : "hidden"));
		Host.drawn.ForEach(text => Console.WriteLine("  gui: " + text));
		Host.sounds.ForEach(sound => Console.WriteLine("  sound: " + sound));
		Host.sounds.Clear();
		foreach(GameObject root in Host.Roots()) {
			Console.WriteLine("  " + root.name + " at " + Show(root.transform.position) + ", yaw " + root.transform.eulerAngles.y.ToString("0"));
		}
	}

	static string Show(Vector3 v) {
		return "(" + v.x.ToString("0.0") + ", " + v.y.ToString("0.0") + ", " + v.z.ToString("0.0") + ")";
	}
}
