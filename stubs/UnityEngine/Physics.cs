/*
 * Stand-in for the Unity engine (UnityEngine): box physics. A collider is an axis-aligned box at
 * its object's position with the object's localScale as its size; a Rigidbody marks a moving body.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Collider : Component {
		public bool isTrigger;
		public bool enabled = true;
		internal Vector3 min { get { return transform.position - Half; } }
		internal Vector3 max { get { return transform.position + Half; } }
		Vector3 Half { get { Vector3 s = transform.localScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f; } }
	}

	public class Rigidbody : Component { }

	public class Collision {
		public GameObject gameObject;
		public Collider collider;
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Vector3 normal;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<Collider> Colliders() {
			return Engine.scene.ToList().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Collider>()).Where(c => c.enabled).ToList();
		}

		static bool Overlap(Collider a, Collider b) {
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		// After FixedUpdate: a body's collider that newly overlaps another sends OnTriggerEnter to
		// both objects when one of the two is a trigger, else OnCollisionEnter.
		internal static void Step() {
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider body in all.Where(c => c.GetComponent<Rigidbody>() != null))
				foreach (Collider other in all) {
					if (other.gameObject == body.gameObject || !Overlap(body, other)) continue;
					var pair = body.GetHashCode() < other.GetHashCode() ? (body, other) : (other, body);
					if (!now.Add(pair) || touching.Contains(pair)) continue;
					if (body.isTrigger || other.isTrigger) {
						body.gameObject.SendMessage("OnTriggerEnter", other);
						other.gameObject.SendMessage("OnTriggerEnter", body);
					} else {
						body.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject, collider = other });
						other.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = body.gameObject, collider = body });
					}
				}
			touching = now;
		}

		// Every active box that the ray enters within maxDistance, nearest first; a box holding the
		// origin is not hit.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) {
			Vector3 d = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders()) {
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
				float[] lo = { c.min.x, c.min.y, c.min.z }, hi = { c.max.x, c.max.y, c.max.z };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					if (Math.Abs(dir[i]) < 1e-9f) {
						miss = o[i] < lo[i] || o[i] > hi[i];
						continue;
					}
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (miss || axis < 0 || near < 0 || near > far || near > maxDistance) continue;
				float[] n = new float[3];
				n[axis] = dir[axis] > 0 ? -1 : 1;
				hits.Add(new RaycastHit { collider = c, distance = near, point = origin + d * near, normal = new Vector3(n[0], n[1], n[2]) });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public class Collider2D : Component { }

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public static class Physics2D {
		// A point query: the first active 2D box (position and localScale in x and y) that holds the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			foreach (GameObject go in Engine.scene.ToList().Where(g => g.activeInHierarchy)) {
				Collider2D c = go.GetComponent<Collider2D>();
				Vector3 p = go.transform.position, s = go.transform.localScale;
				if (c && Math.Abs(origin.x - p.x) <= Math.Abs(s.x) / 2 && Math.Abs(origin.y - p.y) <= Math.Abs(s.y) / 2)
					return new RaycastHit2D { collider = c };
			}
			return new RaycastHit2D();
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get {
				GameObject go = Engine.scene.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy);
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		// An orthographic view of half-height 5 around the camera's position.
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 c = transform.position;
			float unit = 10f / Screen.height;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}
	}
}
