// Stand-in for Unity 4's UnityEngine, written for this project (not Unity's code): objects,
// components, behaviours, messages by name and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return this == other as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Copies a GameObject with copies of its components' fields, into the running scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(Component part in source.components) {
				// This is a shallow copy: cloned components keep references to whatever the
				// source's fields pointed at, and the source's children are not copied, whereas
				// Unity copies the whole hierarchy and points references inside it at the copies.
				Component clone = (Component)part.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}

		public static void Destroy(Object obj) { Host.doomed.Add(obj); }
		/// <summary>
		/// This stub takes only a GameObject, whereas Unity also accepts a component and keeps its
		/// object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
		public static Object FindObjectOfType(Type type) { return Host.Parts<Component>().FirstOrDefault(type.IsInstanceOfType); }
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}
		public T AddComponent<T>() where T : Component {
			T part = (T)Activator.CreateInstance(typeof(T));
			part.gameObject = this;
			components.Add(part);
			return part;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) {
			Send(methodName, null);
			foreach(Transform child in transform.children.ToList()) {
				child.gameObject.BroadcastMessage(methodName, options);
			}
		}
		internal void Send(string methodName, object value) {
			foreach(MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
				behaviour.Call(methodName, value);
			}
		}
		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.name == name); }
		public static GameObject FindWithTag(string tag) { return Host.objects.FirstOrDefault(o => o.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	/// <summary>Position and rotation; a child's position follows its parent's.</summary>
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform = value;
				// Setting null throws here, and the old parent keeps this transform in its
				// children; in Unity, null detaches the transform to the root.
				value.children.Add(this);
			}
		}
		// The scripts set the position of root objects only.
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public void LookAt(Vector3 worldPosition) {
			if(worldPosition != position) {
				rotation = Quaternion.LookRotation(worldPosition - position);
			}
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Host.Advance(this, routine); }

		// Calls a method by name, public or private, as Unity's messages do; one that returns
		// IEnumerator runs as a coroutine.
		internal void Call(string methodName, object value) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method == null) {
				return;
			}
			object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
			IEnumerator routine = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null) as IEnumerator;
			if(routine != null) {
				StartCoroutine(routine);
			}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
