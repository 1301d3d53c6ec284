// Stand-in for the Unity engine's physics, plainly: rigidbodies integrated once a frame, rays
// against sphere colliders (3D) and axis-aligned box colliders (2D). Collision and trigger
// messages are not computed: the host sends them.
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public class Collider : Component { }

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center = Vector3.zero;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity = Vector3.zero;
		public bool useGravity = true;
		public bool freezeRotation;
		Vector3 force = Vector3.zero;

		public void AddForce(Vector3 f) { force += f; }
		public void WakeUp() { }

		internal void Integrate(float dt)
		{
			velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			transform.position += velocity * dt;
			force = Vector3.zero;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			bool hit = false;
			foreach (SphereCollider s in Host.Components.OfType<SphereCollider>())
			{
				Vector3 c = s.transform.TransformPoint(s.center);
				// Scales the radius by the absolute x scale only; Unity scales a sphere collider's
				// radius by the largest absolute component of the lossy scale.
				float r = s.radius * Mathf.Abs(s.transform.lossyScale.x);
				Vector3 oc = origin - c;
				float b = Vector3.Dot(oc, dir), q = Vector3.Dot(oc, oc) - r * r;
				if (q <= 0f || b > 0f || b * b - q < 0f)
					continue;
				float t = -b - Mathf.Sqrt(b * b - q);
				if (t <= maxDistance && (!hit || t < hitInfo.distance))
				{
					hit = true;
					hitInfo.distance = t;
					hitInfo.point = origin + dir * t;
					hitInfo.normal = (hitInfo.point - c).normalized;
				}
			}
			return hit;
		}
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
		public Vector2 offset = Vector2.zero;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		/// <summary>Its box in the world, ignoring rotation: min and max corners.</summary>
		public Vector2 min { get { Vector3 s = transform.lossyScale; return Center - new Vector2(Mathf.Abs(s.x) * size.x, Mathf.Abs(s.y) * size.y) * 0.5f; } }
		public Vector2 max { get { Vector3 s = transform.lossyScale; return Center + new Vector2(Mathf.Abs(s.x) * size.x, Mathf.Abs(s.y) * size.y) * 0.5f; } }
		Vector2 Center { get { Vector3 s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); } }
	}

	public class Rigidbody2D : Component { }

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 normal;
		public float distance;

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>The nearest box collider in the mask's layers that the ray enters within distance; triggers and colliders holding the origin are skipped.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			foreach (BoxCollider2D box in Host.Components.OfType<BoxCollider2D>())
			{
				// Triggers are always skipped here, while Unity's 2D raycasts hit triggers unless
				// Physics2D.queriesHitTriggers is turned off.
				if ((layerMask & (1 << box.gameObject.layer)) == 0 || box.isTrigger || Object.Dead(box))
					continue;
				Vector2 lo = box.min, hi = box.max;
				// Unity, with queriesStartInColliders on by default, reports a collider holding
				// the origin as a hit at distance zero instead.
				if (origin.x > lo.x && origin.x < hi.x && origin.y > lo.y && origin.y < hi.y)
					continue;
				float enter = 0f, exit = distance;
				Vector2 normal = Vector2.zero;
				if (!Slab(origin.x, direction.x, lo.x, hi.x, ref enter, ref exit, ref normal, new Vector2(1, 0))
					|| !Slab(origin.y, direction.y, lo.y, hi.y, ref enter, ref exit, ref normal, new Vector2(0, 1)))
					continue;
				if (best.collider == null || enter < best.distance)
					best = new RaycastHit2D { collider = box, distance = enter, normal = normal };
			}
			return best;
		}

		static bool Slab(float o, float d, float lo, float hi, ref float enter, ref float exit, ref Vector2 normal, Vector2 axis)
		{
			if (Mathf.Abs(d) < 1e-9f)
				return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			Vector2 n = d > 0 ? -axis : axis;
			if (t1 > t2)
			{
				float t = t1;
				t1 = t2;
				t2 = t;
			}
			if (t1 >= enter)
			{
				enter = t1;
				normal = n;
			}
			exit = Mathf.Min(exit, t2);
			return enter <= exit;
		}
	}
}
