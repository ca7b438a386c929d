// Stand-in for Unity 4's UnityEngine, written for this project (not Unity's code): the value types
// and maths that the scripts call.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }
		public static Vector3 Lerp(Vector3 from, Vector3 to, float t) { return from + (to - from) * Math.Clamp(t, 0, 1); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		// Equal when closer than 1e-5, as in Unity.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return (x, y, z).GetHashCode(); }
	}

	/// <summary>
	/// A rotation, held as the Euler angles that made it: roll about Z, then pitch about X, then yaw
	/// about Y. The scripts never combine two rotations, so nothing more is needed.
	/// </summary>
	public struct Quaternion {
		Vector3 angles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { angles = new Vector3(x, y, z) }; }
		public static Quaternion LookRotation(Vector3 forward) {
			Vector3 f = forward.normalized;
			return Euler(-(float)(Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
		}
		/// <summary>
		/// This is internal here, so scripts read angles through Transform.eulerAngles; in Unity,
		/// Quaternion.eulerAngles is public.
		/// </summary>
		internal Vector3 eulerAngles { get { return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)); } }
		static float Wrap(float degrees) {
			float wrapped = degrees % 360;
			return wrapped < 0 ? wrapped + 360 : wrapped;
		}
		public static Vector3 operator *(Quaternion rotation, Vector3 v) {
			double roll = rotation.angles.z * Math.PI / 180, pitch = rotation.angles.x * Math.PI / 180, yaw = rotation.angles.y * Math.PI / 180;
			v = new Vector3((float)(v.x * Math.Cos(roll) - v.y * Math.Sin(roll)), (float)(v.x * Math.Sin(roll) + v.y * Math.Cos(roll)), v.z);
			v = new Vector3(v.x, (float)(v.y * Math.Cos(pitch) - v.z * Math.Sin(pitch)), (float)(v.y * Math.Sin(pitch) + v.z * Math.Cos(pitch)));
			return new Vector3((float)(v.x * Math.Cos(yaw) + v.z * Math.Sin(yaw)), v.y, (float)(v.z * Math.Cos(yaw) - v.x * Math.Sin(yaw)));
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Lerp(float from, float to, float t) { return from + (to - from) * Math.Clamp(t, 0, 1); }
		// Lerps the short way round the circle.
		public static float LerpAngle(float from, float to, float t) {
			float delta = ((to - from) % 360 + 360) % 360;
			return from + (delta > 180 ? delta - 360 : delta) * Math.Clamp(t, 0, 1);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// This stub has no constructor, so colours are built with object initialisers; Unity's Color
	/// has constructors taking r, g, b and optionally a.
	/// </summary>
	public struct Color {
		public float r, g, b, a;
		public static Color red { get { return new Color { r = 1, a = 1 }; } }
	}

	/// <summary>A bit mask of layers, used as an int.</summary>
	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}
}
