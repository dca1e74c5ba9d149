// Stand-in for Unity's physics (not Unity's code): axis-aligned box colliders, sphere overlap,
// line casts and trigger entry, as the game's scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		public Bounds bounds
		{
			get { return new Bounds(transform.position + center, size); }
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		internal Vector3 min { get { return center - size * 0.5f; } }
		internal Vector3 max { get { return center + size * 0.5f; } }

		internal bool Intersects(Bounds other)
		{
			return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y
				&& min.z <= other.max.z && max.z >= other.min.z;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		private static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		/// <summary>
		/// The colliders whose box comes within radius of the position, on the layers of the mask.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider collider in Engine.activeComponents<Collider>()) {
				Vector3 min = collider.bounds.min;
				Vector3 max = collider.bounds.max;
				Vector3 closest = new Vector3(Math.Max(min.x, Math.Min(max.x, position.x)), Math.Max(min.y, Math.Min(max.y, position.y)), Math.Max(min.z, Math.Min(max.z, position.z)));
				if ((layerMask & (1 << collider.gameObject.layer)) != 0 && (closest - position).magnitude <= radius) {
					found.Add(collider);
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// The nearest solid collider on the segment from start to end; triggers are passed through.
		/// </summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			float[] from = { start.x, start.y, start.z };
			float[] delta = { end.x - start.x, end.y - start.y, end.z - start.z };
			foreach (Collider collider in Engine.activeComponents<Collider>()) {
				if (collider.isTrigger) {
					continue;
				}
				Vector3 boxMin = collider.bounds.min;
				Vector3 boxMax = collider.bounds.max;
				float[] min = { boxMin.x, boxMin.y, boxMin.z };
				float[] max = { boxMax.x, boxMax.y, boxMax.z };
				float enter = 0;
				float exit = 1;
				for (int i = 0; i < 3; i++) {
					if (Math.Abs(delta[i]) < 1E-06f) {
						if (from[i] < min[i] || from[i] > max[i]) {
							exit = -1;
						}
						continue;
					}
					float t1 = (min[i] - from[i]) / delta[i];
					float t2 = (max[i] - from[i]) / delta[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit && enter < nearest) {
					nearest = enter;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// Sends OnTriggerEnter to a trigger's object when another collider starts to overlap it.
		/// </summary>
		internal static void checkTriggers()
		{
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			List<Collider> colliders = Engine.activeComponents<Collider>();
			foreach (Collider trigger in colliders) {
				foreach (Collider other in colliders) {
					if (!trigger.isTrigger || other.gameObject == trigger.gameObject || !trigger.bounds.Intersects(other.bounds)) {
						continue;
					}
					Tuple<Collider, Collider> pair = Tuple.Create(trigger, other);
					now.Add(pair);
					if (!touching.Contains(pair)) {
						Engine.call(trigger.gameObject, "OnTriggerEnter", other);
					}
				}
			}
			touching = now;
		}
	}
}
