// Stand-in for Unity 4's player, written for this project (not Unity's code): the host's side,
// for the example and the tests. It holds the scenes in build order, runs the frames, takes input
// and reads back what the last frame drew and played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Host {
		/// <summary>A builder for each scene, in build order.</summary>
		public static readonly List<Action> scenes = new List<Action>();
		/// <summary>Texts and texture names that the last frame's OnGUI drew.</summary>
		public static readonly List<string> drawn = new List<string>();
		/// <summary>Names of the clips played; the host clears it when it has read them.</summary>
		public static readonly List<string> sounds = new List<string>();
		internal static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static int frame;
		internal static int? levelToLoad;
		internal static string click;
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int wakeFrame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Destroys everything and forgets the scenes and input, for a new run.</summary>
		public static void Reset() {
			objects.ToList().ForEach(Kill);
			scenes.Clear();
			drawn.Clear();
			sounds.Clear();
			lines.Clear();
			doomed.Clear();
			routines.Clear();
			touching.Clear();
			Input.axes.Clear();
			Input.buttonsDown.Clear();
			frame = 0;
			levelToLoad = null;
			click = null;
			quit = false;
			Screen.showCursor = true;
		}

		/// <summary>Destroys every root object not kept by DontDestroyOnLoad, then builds scene index.</summary>
		public static void Load(int index) {
			objects.Where(o => !o.kept && o.transform.parent == null).ToList().ForEach(Kill);
			Application.loadedLevel = index;
			scenes[index]();
		}

		/// <summary>Takes a built object out of the running scene, as a template for Instantiate.</summary>
		public static GameObject Prefab(GameObject template) {
			objects.Remove(template);
			return template;
		}

		public static IEnumerable<GameObject> Roots() { return objects.Where(o => o.transform.parent == null).ToList(); }

		public static void Hold(string axisName, float value) { Input.axes[axisName] = value; }

		public static void Press(string buttonName) {
			Input.buttonsDown.Add(buttonName);
			Frame();
		}

		public static void Click(string text) {
			click = text;
			Frame();
		}

		public static void Run(float seconds) {
			for(int i = (int)Math.Round(seconds * 60); i > 0; i--) {
				Frame();
			}
		}

		public static List<(Vector3 from, Vector3 to, Color color)> DrawGizmos() {
			lines.Clear();
			Parts<MonoBehaviour>().ForEach(behaviour => behaviour.Call("OnDrawGizmos", null));
			return lines;
		}

		/// <summary>One frame of 1/60 s, in Unity's order.</summary>
		public static void Frame() {
			frame++;
			foreach(MonoBehaviour behaviour in Parts<MonoBehaviour>().Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Call("Start", null);
			}
			Parts<NavMeshAgent>().ForEach(agent => agent.Step());
			Triggers();
			// Behaviours added during the frame start in the next one, so one list serves each phase.
			List<MonoBehaviour> running = Parts<MonoBehaviour>().Where(b => b.started).ToList();
			running.ForEach(behaviour => behaviour.Call("Update", null));
			foreach(var waiting in routines.Where(r => r.wakeFrame <= frame).ToList()) {
				routines.Remove(waiting);
				Advance(waiting.owner, waiting.routine);
			}
			running.ForEach(behaviour => behaviour.Call("LateUpdate", null));
			drawn.Clear();
			running.ForEach(behaviour => behaviour.Call("OnGUI", null));
			foreach(Object obj in doomed.ToList()) {
				if(obj is GameObject) {
					Kill((GameObject)obj);
				} else {
					Component part = (Component)obj;
					part.destroyed = true;
					part.gameObject.components.Remove(part);
				}
			}
			doomed.Clear();
			if(levelToLoad != null) {
				Load(levelToLoad.Value);
				levelToLoad = null;
			}
			Input.buttonsDown.Clear();
			click = null;
		}

		// Runs a coroutine to its next yield; a WaitForSeconds resumes it once that time has passed,
		// anything else in the next frame. A destroyed behaviour's coroutines stop.
		internal static void Advance(MonoBehaviour owner, IEnumerator routine) {
			if(owner.destroyed || !routine.MoveNext()) {
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add((owner, routine, frame + (wait == null ? 1 : Math.Max(1, (int)Math.Ceiling(wait.seconds * 60 - 1e-3)))));
		}

		internal static List<T> Parts<T>() where T : Component { return objects.SelectMany(o => o.components).OfType<T>().ToList(); }

		// Overlapping pairs of which one is a trigger: OnTriggerEnter on the first step, OnTriggerStay
		// on every step, on both objects.
		static void Triggers() {
			List<Collider> colliders = Parts<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; i++) {
				for(int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b)) {
						now.Add((a, b));
						if(!touching.Contains((a, b))) {
							a.gameObject.Send("OnTriggerEnter", b);
							b.gameObject.Send("OnTriggerEnter", a);
						}
						a.gameObject.Send("OnTriggerStay", b);
						b.gameObject.Send("OnTriggerStay", a);
					}
				}
			}
			touching = now;
		}

		static void Kill(GameObject obj) {
			obj.destroyed = obj.transform.destroyed = true;
			obj.components.ForEach(part => part.destroyed = true);
			objects.Remove(obj);
			obj.transform.children.ForEach(child => Kill(child.gameObject));
		}
	}
}
