// Stand-in of the engine: plain physics (gravity, forces and torques integrated once per step), box contacts and
// raycasts against axis-aligned boxes, no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float angularDrag = 0.05f;
		public RigidbodyInterpolation interpolation;
		internal Vector3 force, torque;

		public void AddForce(Vector3 f)
		{
			force = force + f;
		}

		public void AddTorque(Vector3 t)
		{
			torque = torque + t;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	// No mesh here: it takes part in no contact.
	public class MeshCollider : Collider
	{
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// The nearest box, triggers too, that does not hold the ray's origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Engine.components.OfType<BoxCollider>())
			{
				Bounds b = box.bounds;
				float near = 0, far = float.MaxValue;
				bool inside = true;
				for (int axis = 0; axis < 3; axis++)
				{
					float min = b.center[axis] - b.extents[axis], max = b.center[axis] + b.extents[axis];
					inside &= origin[axis] >= min && origin[axis] <= max;
					if (direction[axis] == 0)
					{
						if (origin[axis] < min || origin[axis] > max)
							far = -1;
						continue;
					}
					float t1 = (min - origin[axis]) / direction[axis], t2 = (max - origin[axis]) / direction[axis];
					near = MathF.Max(near, MathF.Min(t1, t2));
					far = MathF.Min(far, MathF.Max(t1, t2));
				}
				if (inside || near > far || near >= nearest)
					continue;
				nearest = near;
				hit.point = origin + direction * near;
				hit.collider = box;
			}
			return hit.collider != null;
		}

		static bool HasBody(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() != null)
					return true;
			return false;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			for (int axis = 0; axis < 3; axis++)
				if (MathF.Abs(a.center[axis] - b.center[axis]) >= a.extents[axis] + b.extents[axis])
					return false;
			return true;
		}

		static void Touch(Collider receiver, Collider other)
		{
			string message = receiver.isTrigger ? "OnTriggerStay" : "OnCollisionEnter";
			object value = receiver.isTrigger ? other : new Collision { contacts = new[] { new ContactPoint { thisCollider = receiver } } };
			Engine.SendToObjects(new[] { receiver.gameObject }, message, value, SendMessageOptions.DontRequireReceiver);
		}

		// A pair with a body that starts to overlap gets OnCollisionEnter on both sides; a trigger gets OnTriggerStay every step.
		static void Contacts()
		{
			List<BoxCollider> boxes = Engine.components.OfType<BoxCollider>().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Collider a = boxes[i], b = boxes[j];
					if (!a.alive || !b.alive || !(HasBody(a) || HasBody(b)) || !Overlap(a.bounds, b.bounds))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						if (a.isTrigger)
							Touch(a, b);
						if (b.isTrigger)
							Touch(b, a);
					}
					else if (now.Add((a, b)) && !touching.Contains((a, b)))
					{
						Touch(a, b);
						Touch(b, a);
					}
				}
			touching = now;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.components.OfType<Rigidbody>().ToList())
			{
				body.velocity = body.velocity + (gravity + body.force / body.mass) * dt;
				body.transform.position = body.transform.position + body.velocity * dt;
				body.angularVelocity = (body.angularVelocity + body.torque / body.mass * dt) * Mathf.Clamp01(1 - body.angularDrag * dt);
				float speed = body.angularVelocity.magnitude;
				if (speed > 0)
					body.transform.rotation = (Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, body.angularVelocity) * body.transform.rotation).normalized;
				body.force = Vector3.zero;
				body.torque = Vector3.zero;
			}
			Contacts();
		}
	}
}
