// Stand-in for Unity's physics, plain: colliders are boxes, character controllers move and stop on the ground plane y = 0,
// triggers report the start of an overlap, and the queries test the boxes. No forces and no blocking between bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		// The world box around the rotated and scaled local box.
		internal void WorldBox(out Vector3 min, out Vector3 max) {
			Matrix4x4 m = transform.localToWorldMatrix;
			Vector3 c = LocalCenter, h = LocalSize / 2;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++) {
				Vector3 p = m.MultiplyPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
		internal bool Contains(Vector3 p) {
			Vector3 min, max;
			WorldBox(out min, out max);
			return Inside(p, min, max);
		}
		internal static bool Inside(Vector3 p, Vector3 min, Vector3 max) {
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}
		internal bool Live { get { return enabled && !destroyed && gameObject.activeSelf && gameObject.inScene; } }
	}

	public sealed class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	/// <summary>Moves its object; the object's position is its feet, which stop on the ground plane y = 0.</summary>
	public sealed class CharacterController : Collider {
		public float radius = 0.5f, height = 2f;
		public Vector3 center = new Vector3(0, 1, 0);
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }

		public void Move(Vector3 motion) {
			Vector3 from = transform.position, to = from + motion;
			isGrounded = to.y <= 0;
			if (to.y < 0) to.y = 0;
			transform.position = to;
			velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
		}
		public void SimpleMove(Vector3 speed) {
			speed.y = 0;
			Move(speed * Time.deltaTime + Physics.gravity * Time.deltaTime * Time.deltaTime);
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static Collider[] All() {
			return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live).ToArray();
		}

		// Sends OnTriggerEnter to both objects when a trigger starts to overlap another collider; the boxes are
		// taken as they stand at the start of the step.
		internal static void Step() {
			Collider[] all = All();
			Vector3[] min = new Vector3[all.Length], max = new Vector3[all.Length];
			for (int i = 0; i < all.Length; i++) all[i].WorldBox(out min[i], out max[i]);
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all[i], b = all[j];
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !Overlap(min[i], max[i], min[j], max[j])) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					Engine.Broadcast(a.gameObject, "OnTriggerEnter", b);
					if (b.Live && a.Live) Engine.Broadcast(b.gameObject, "OnTriggerEnter", a);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		// An object switched off leaves the physics: when it comes back, its overlaps begin anew.
		internal static void Forget(GameObject go) {
			touching.RemoveWhere(p => p.Item1.gameObject == go || p.Item2.gameObject == go);
		}

		static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax) {
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
		}

		// Slab test of a ray against a collider's box; a box that holds the origin is not hit, as in Unity.
		static bool Hit(Collider c, Vector3 origin, Vector3 dir, float maxDistance) {
			Vector3 min, max;
			c.WorldBox(out min, out max);
			if (Collider.Inside(origin, min, max)) return false;
			float t0 = 0, t1 = maxDistance;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int k = 0; k < 3; k++) {
				if (Math.Abs(d[k]) < 1e-8f) {
					if (o[k] < lo[k] || o[k] > hi[k]) return false;
					continue;
				}
				float a = (lo[k] - o[k]) / d[k], b = (hi[k] - o[k]) / d[k];
				t0 = Math.Max(t0, Math.Min(a, b));
				t1 = Math.Min(t1, Math.Max(a, b));
				if (t0 > t1) return false;
			}
			return true;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) {
			Vector3 dir = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in All())
				if (Hit(c, origin, dir, distance)) hits.Add(new RaycastHit { collider = c });
			return hits.ToArray();
		}

		// Is anything solid in between? Triggers, and the bodies the line starts or ends in, do not count.
		// The scene keeps no layers, so a layer mask selects nothing.
		public static bool Linecast(Vector3 start, Vector3 end) {
			Vector3 d = end - start;
			foreach (Collider c in All())
				if (!c.isTrigger && !c.Contains(end) && Hit(c, start, d.normalized, d.magnitude)) return true;
			return false;
		}
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return Linecast(start, end); }

		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return All().Where(c => {
				Vector3 min, max;
				c.WorldBox(out min, out max);
				Vector3 q = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return (q - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}
	}
}
