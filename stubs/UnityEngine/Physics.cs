// Stand-in for Unity 4's UnityEngine, written for this project (not Unity's code): box colliders
// along the world axes, rays, the character controller and a straight-line navigation agent. No
// real physics engine or navmesh.
using System;

namespace UnityEngine {
	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		public static Vector3 gravity { get { return new Vector3(0, -9.81f, 0); } }

		/// <summary>The nearest non-trigger collider on layerMask that the ray enters within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			Vector3 unit = direction.normalized;
			foreach(Collider box in Host.Parts<Collider>()) {
				if(box.isTrigger || (layerMask & 1 << box.gameObject.layer) == 0) {
					continue;
				}
				float distance = box.Enter(origin, unit);
				if(distance >= 0 && distance <= maxDistance) {
					hitInfo = new RaycastHit { point = origin + unit * distance, distance = distance, collider = box };
					maxDistance = distance;
				}
			}
			return hitInfo.collider != null;
		}
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) {
			RaycastHit hitInfo;
			return Linecast(start, end, out hitInfo, layerMask);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) {
			return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
		}
	}

	/// <summary>A box along the world axes; rotation is ignored.</summary>
	public abstract class Collider : Component {
		public bool isTrigger;
		internal abstract Vector3 Offset { get; }
		internal abstract Vector3 Size { get; }
		internal float[] Min { get { return Axes(transform.position + Offset - Size * 0.5f); } }
		internal float[] Max { get { return Axes(transform.position + Offset + Size * 0.5f); } }
		static float[] Axes(Vector3 v) { return new[] { v.x, v.y, v.z }; }

		internal bool Overlaps(Collider other) {
			float[] min = Min, max = Max, otherMin = other.Min, otherMax = other.Max;
			for(int i = 0; i < 3; i++) {
				if(min[i] >= otherMax[i] || otherMin[i] >= max[i]) {
					return false;
				}
			}
			return true;
		}

		// How far along the unit direction the ray from origin enters the box; -1 for a miss, or
		// for an origin inside it.
		internal float Enter(Vector3 origin, Vector3 direction) {
			float[] from = Axes(origin), way = Axes(direction), min = Min, max = Max;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for(int i = 0; i < 3; i++) {
				if(way[i] == 0) {
					if(from[i] < min[i] || from[i] > max[i]) {
						return -1;
					}
				} else {
					float a = (min[i] - from[i]) / way[i], b = (max[i] - from[i]) / way[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center, size;
		internal override Vector3 Offset { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public class CharacterController : Collider {
		public Vector3 center;
		public float height, radius, stepOffset;
		public bool isGrounded;
		internal override Vector3 Offset { get { return center; } }
		internal override Vector3 Size { get { return new Vector3(radius * 2, height, radius * 2); } }

		/// <summary>Moves, then slides out of each non-trigger box it overlaps along the shortest way.</summary>
		public void Move(Vector3 motion) {
			transform.position += motion;
			isGrounded = false;
			foreach(Collider other in Host.Parts<Collider>()) {
				if(other == this || other.isTrigger || !Overlaps(other)) {
					continue;
				}
				float[] min = Min, max = Max, otherMin = other.Min, otherMax = other.Max, push = new float[3];
				int axis = 0;
				for(int i = 0; i < 3; i++) {
					push[i] = otherMax[i] - min[i] < max[i] - otherMin[i] ? otherMax[i] - min[i] : otherMin[i] - max[i];
					if(Math.Abs(push[i]) < Math.Abs(push[axis])) {
						axis = i;
					}
				}
				transform.position += new Vector3(axis == 0 ? push[0] : 0, axis == 1 ? push[1] : 0, axis == 2 ? push[2] : 0);
				isGrounded |= axis == 1 && push[1] > 0;
			}
		}
	}

	/// <summary>Walks in a straight line to its destination, facing the way it walks.</summary>
	public class NavMeshAgent : Component {
		public float speed = 3.5f, stoppingDistance;
		Vector3 destination;
		bool hasPath, stopped;

		public bool SetDestination(Vector3 target) {
			destination = target;
			return hasPath = true;
		}
		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }
		public float remainingDistance { get { return hasPath ? (destination - transform.position).magnitude : 0; } }

		internal void Step() {
			Vector3 way = destination - transform.position;
			if(!hasPath || stopped || way.magnitude == 0) {
				return;
			}
			transform.rotation = Quaternion.LookRotation(way);
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? destination : transform.position + way.normalized * step;
		}
	}
}
