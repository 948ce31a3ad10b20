// Stand-in of the engine: plain physics (gravity, forces and torques integrated once per step).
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

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			return false;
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
		}
	}
}
