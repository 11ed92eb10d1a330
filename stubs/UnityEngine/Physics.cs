// Stand-in for the Unity engine: plain physics. Ground at y = 0; rigidbodies integrate velocity,
// forces and gravity; box overlaps raise OnTriggerEnter, OnCollisionEnter and, for a moving
// CharacterController, OnControllerColliderHit; pairs given to IgnoreCollision are skipped.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Collider boxes stay on the world axes; each step moves the rigidbodies first, then tests
	/// every collider pair for overlaps that were not there in the step before.
	/// </summary>
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Above = 2, CollidedAbove = 2, Below = 4, CollidedBelow = 4 }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.gameObject.rigidbody;
					if (rb != null) return rb;
				}
				return null;
			}
		}

		/// <summary>World-space centre and half size of the box this collider fills.</summary>
		internal virtual void Box(Vector3 at, out Vector3 center, out Vector3 half)
		{
			center = at;
			half = Vector3.zero;
		}

		internal bool Overlaps(Vector3 at, Collider other)
		{
			Box(at, out Vector3 ca, out Vector3 ha);
			other.Box(other.transform.position, out Vector3 cb, out Vector3 hb);
			return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y && Math.Abs(ca.z - cb.z) < ha.z + hb.z;
		}

		internal float Bottom(Vector3 at)
		{
			Box(at, out Vector3 c, out Vector3 h);
			return c.y - h.y;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void Box(Vector3 at, out Vector3 c, out Vector3 half)
		{
			Vector3 s = transform.lossyScale;
			c = at + transform.rotation * Vector3.Scale(s, center);
			// The half sizes stay on the world axes even when the object is rotated, unlike
			// Unity's box collider, which turns with its object.
			half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;

		/// <summary>A force applied for one physics step of 0.02 s.</summary>
		public void AddForce(Vector3 force) { velocity += force * (Physics.fixedStep / mass); }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center = Vector3.zero;
		public Vector3 velocity { get; private set; }

		internal override void Box(Vector3 at, out Vector3 c, out Vector3 half)
		{
			c = at + center;
			half = new Vector3(radius, height * 0.5f, radius);
		}

		/// <summary>Moves sideways, then vertically, clamps to the ground and reports what each part touched
		/// with that part's direction.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 from = transform.position;
			Vector3 to = from + motion;
			CollisionFlags flags = CollisionFlags.None;
			float bottom = Bottom(to);
			if (bottom <= 0)
			{
				to.y -= bottom;
				flags |= CollisionFlags.CollidedBelow;
			}
			// Other colliders never block the move, and only the ground sets a flag, unlike
			// Unity's controller, which slides along colliders and also reports sides and above.
			transform.position = to;
			velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
			Vector3 level = new Vector3(motion.x, 0, motion.z);
			List<Collider> colliders = Physics.Colliders(), met = new List<Collider>();
			if (level != Vector3.zero) Touch(colliders, from + level, level.normalized, met);
			Touch(colliders, to, new Vector3(0, motion.y, 0).normalized, met);
			return flags;
		}

		/// <summary>Reports each of the colliders overlapped at a point and not in met, with the direction given.</summary>
		void Touch(List<Collider> colliders, Vector3 at, Vector3 direction, List<Collider> met)
		{
			foreach (Collider other in colliders)
			{
				if (other == this || other.isTrigger || met.Contains(other) || !Physics.CanTouch(this, other) || !Overlaps(at, other)) continue;
				met.Add(other);
				ControllerColliderHit hit = new ControllerColliderHit { controller = this, collider = other, moveDirection = direction };
				gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 moveDirection;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal const float fixedStep = 0.02f;
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (collider1 == null || collider2 == null) return;
			if (ignore)
			{
				ignored.Add((collider1, collider2));
				ignored.Add((collider2, collider1));
			}
			else
			{
				ignored.Remove((collider1, collider2));
				ignored.Remove((collider2, collider1));
			}
		}

		public static bool GetIgnoreCollision(Collider collider1, Collider collider2) { return ignored.Contains((collider1, collider2)); }

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
			gravity = new Vector3(0, -9.81f, 0);
		}

		internal static bool CanTouch(Collider a, Collider b)
		{
			if (!a.enabled || !b.enabled || ignored.Contains((a, b))) return false;
			Rigidbody body = a.attachedRigidbody;
			return body == null || body != b.attachedRigidbody;
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.LiveObjects())
				foreach (Component c in go.components)
					if (c is Collider col && !col.destroyed) all.Add(col);
			return all;
		}

		/// <summary>Moves the rigidbodies, then raises the enter messages of the pairs that began to overlap.</summary>
		internal static void Step(float deltaTime)
		{
			List<Collider> colliders = Colliders();
			foreach (GameObject go in Engine.LiveObjects())
			{
				Rigidbody rb = go.rigidbody;
				// Rigidbodies pass through each other here, and angularVelocity is not applied,
				// unlike Unity.
				if (rb == null || rb.isKinematic || deltaTime <= 0) continue;
				if (rb.useGravity) rb.velocity += gravity * deltaTime;
				Vector3 to = go.transform.position + rb.velocity * deltaTime;
				Collider own = go.collider;
				float bottom = own != null ? own.Bottom(to) : to.y;
				if (bottom < 0 && rb.useGravity)
				{
					to.y -= bottom;
					if (rb.velocity.y < 0) rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
				}
				go.transform.position = to;
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!CanTouch(a, b) || !a.Overlaps(a.transform.position, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Enter(a, b);
				}
			}
			touching = now;
		}

		static void Enter(Collider a, Collider b)
		{
			// Trigger messages go out even when neither object has a Rigidbody or
			// CharacterController, unlike Unity, which needs one of them on at least one side; no
			// stay or exit messages are ever sent.
			if (a.isTrigger || b.isTrigger)
			{
				a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				return;
			}
			if (a is CharacterController || b is CharacterController) return;
			Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			if ((ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) return;
			a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
			b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
		}
	}
}
