// Stand-in for Unity's physics, kept plain: colliders are boxes along the world axes at their
// object's position (rotation and scale ignored); after each fixed step overlapping pairs get
// trigger or collision messages; Raycast finds the nearest box. Rigidbody keeps its values and
// moves nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public abstract class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center = Vector3.zero;

		internal abstract Vector3 extents { get; }

		internal Vector3 min {
			get { return transform.position + center - extents; }
		}

		internal Vector3 max {
			get { return transform.position + center + extents; }
		}

		internal bool live {
			get { return this && enabled && gameObject.activeInHierarchy; }
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		internal override Vector3 extents {
			get { return size / 2; }
		}
	}

	public class CapsuleCollider : Collider {
		public float radius = 0.5f;
		public float height = 2;
		/// <summary>
		/// The axis of the height: 0 for x, 1 for y, 2 for z.
		/// </summary>
		public int direction = 1;

		internal override Vector3 extents {
			get {
				float along = Mathf.Max(height / 2, radius);
				return new Vector3(direction == 0 ? along : radius, direction == 1 ? along : radius, direction == 2 ? along : radius);
			}
		}
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public enum ForceMode {
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 centerOfMass;

		public void AddForce(Vector3 force, ForceMode mode) {
		}
	}

	public static class Physics {
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		/// <summary>
		/// There are no layers here, so no pair is left out.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2) {
		}

		/// <summary>
		/// Each overlapping pair with different roots: OnTriggerEnter on both sides once per entry
		/// when either is a trigger, else OnCollisionEnter on entry and OnCollisionStay after.
		/// </summary>
		internal static void Step() {
			List<Collider> colliders = Colliders();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			for(int i = 0; i < colliders.Count; i++) {
				for(int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if(!a.live || !b.live || a.transform.root == b.transform.root || !Overlap(a, b)) {
						continue;
					}
					var pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					bool entered = !touching.Contains(pair);
					if(a.isTrigger || b.isTrigger) {
						if(entered) {
							Send(a, "OnTriggerEnter", b);
							Send(b, "OnTriggerEnter", a);
						}
					} else {
						string message = entered ? "OnCollisionEnter" : "OnCollisionStay";
						Send(a, message, new Collision { gameObject = b.gameObject });
						Send(b, message, new Collision { gameObject = a.gameObject });
					}
				}
			}
			touching = now;
		}

		/// <summary>
		/// The nearest box that the ray enters within maxDistance; boxes holding the origin and
		/// triggers are passed over, as with queriesHitTriggers off.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float nearest = maxDistance;
			foreach(Collider collider in Colliders().Where(c => !c.isTrigger)) {
				float enter = 0, exit = float.MaxValue;
				bool inside = true;
				for(int axis = 0; axis < 3; axis++) {
					float low = collider.min[axis], high = collider.max[axis], o = origin[axis];
					inside &= o > low && o < high;
					if(Mathf.Abs(d[axis]) < 1e-6f) {
						if(o < low || o > high) {
							exit = -1;
						}
						continue;
					}
					float t1 = (low - o) / d[axis], t2 = (high - o) / d[axis];
					enter = Mathf.Max(enter, Mathf.Min(t1, t2));
					exit = Mathf.Min(exit, Mathf.Max(t1, t2));
				}
				if(!inside && enter <= exit && enter <= nearest) {
					nearest = enter;
					hitInfo = new RaycastHit { collider = collider, distance = enter, point = origin + d * enter };
				}
			}
			return hitInfo.collider != null;
		}

		static List<Collider> Colliders() {
			return Object.FindObjectsOfType<Collider>().Where(c => c.live).ToList();
		}

		static bool Overlap(Collider a, Collider b) {
			Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
			for(int axis = 0; axis < 3; axis++) {
				if(aMin[axis] >= bMax[axis] || bMin[axis] >= aMax[axis]) {
					return false;
				}
			}
			return true;
		}

		static void Send(Collider collider, string message, object argument) {
			foreach(MonoBehaviour behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToList()) {
				behaviour.Send(message, argument);
			}
		}
	}
}
