// Stand-in for the Unity engine (not Unity itself): a plain physics of axis-aligned boxes, rays,
// trigger messages and bodies that move by their velocity (no gravity, no collision response),
// and an orthographic camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;
		internal virtual Vector3 half { get { return Vector3.zero; } }
		internal Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.p) if (t.GetComponent<Rigidbody>()) return t.GetComponent<Rigidbody>();
				return null;
			}
		}
	}

	/// <summary>An axis-aligned box of size times the object's scale around its position.</summary>
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		internal override Vector3 half {
			get { Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
		}
	}

	/// <summary>Taken as the axis-aligned box around the sphere.</summary>
	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal override Vector3 half {
			get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); return new Vector3(r, r, r); }
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		/// <summary>Degrees per second about z.</summary>
		public float angularVelocity;
		/// <summary>
		/// Velocity changes at once by force times the fixed step, as if mass were 1. Unity divides
		/// by the body's mass and applies the force in the next physics step.
		/// </summary>
		public void AddForce(Vector2 force) { velocity = velocity + force * Time.fixedDeltaTime; }
		public void AddTorque(float torque) { angularVelocity += torque * Time.fixedDeltaTime; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) {
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			return Raycast(ray.origin, ray.direction, out hit, distance);
		}

		/// <summary>The nearest active collider within the distance; one the ray starts in is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
			hit = new RaycastHit { distance = distance };
			foreach (Collider c in Host.Behaviours<Collider>()) {
				Vector3 centre = c.transform.position, h = c.half;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int k = 0; k < 3; k++) {
					if (Math.Abs(direction[k]) < 1e-6f) {
						if (Math.Abs(origin[k] - centre[k]) > h[k]) near = float.PositiveInfinity;
						continue;
					}
					// The direction is not normalized here, so near and hit.distance are in units
					// of its length. Unity normalizes the direction, so its distances are in world
					// units.
					float t1 = (centre[k] - h[k] - origin[k]) / direction[k], t2 = (centre[k] + h[k] - origin[k]) / direction[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near >= 0 && near <= hit.distance) {
					hit.collider = c;
					hit.distance = near;
				}
			}
			return hit.collider != null;
		}

		static bool Overlap(Collider a, Collider b) {
			Vector3 d = a.transform.position - b.transform.position, ha = a.half, hb = b.half;
			return Math.Abs(d.x) < ha.x + hb.x && Math.Abs(d.y) < ha.y + hb.y && Math.Abs(d.z) < ha.z + hb.z;
		}

		/// <summary>One fixed step: bodies move, then trigger messages go to both sides.</summary>
		internal static void Step() {
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody r in Host.Behaviours<Rigidbody>()) r.transform.position += r.velocity * dt;
			foreach (Rigidbody2D r in Host.Behaviours<Rigidbody2D>()) {
				r.transform.position += (Vector3)r.velocity * dt;
				r.transform.Rotate(new Vector3(0, 0, r.angularVelocity * dt));
			}
			Collider[] cols = Host.Behaviours<Collider>().ToArray();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < cols.Length; i++) {
				for (int j = i + 1; j < cols.Length; j++) {
					Collider a = cols[i], b = cols[j];
					// Any pair with a trigger counts, and no Rigidbody is needed. Unity sends
					// trigger messages only when at least one of the two has a Rigidbody.
					if (!a.isTrigger && !b.isTrigger) continue;
					Rigidbody body = a.attachedRigidbody;
					if (body != null && body == b.attachedRigidbody) continue;
					if (Overlap(a, b)) now.Add(Tuple.Create(a, b));
				}
			}
			foreach (var pair in now) {
				if (!touching.Contains(pair)) Both(pair, "OnTriggerEnter");
				Both(pair, "OnTriggerStay");
			}
			foreach (var pair in touching) {
				if (!now.Contains(pair) && pair.Item1.gameObject.live && pair.Item2.gameObject.live) Both(pair, "OnTriggerExit");
			}
			touching = now;
		}

		static void Both(Tuple<Collider, Collider> pair, string message) {
			pair.Item1.gameObject.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
			pair.Item2.gameObject.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Reset() { touching.Clear(); }
	}

	public class Camera : Component {
		public float orthographicSize = 5;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main {
			get { return Host.Behaviours<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		/// <summary>Orthographic: a ray along the camera's forward from the point under the screen position.</summary>
		public Ray ScreenPointToRay(Vector3 position) {
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			var local = new Vector3((position.x / Screen.width * 2 - 1) * w, (position.y / Screen.height * 2 - 1) * h, 0);
			Quaternion rot = transform.rotation;
			return new Ray(transform.position + rot * local, rot * Vector3.forward);
		}
	}
}
