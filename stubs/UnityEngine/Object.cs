// Stand-in of the engine: objects, components and the scene graph, plain, for the game's scripts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name = string.Empty;
		internal bool alive = true;

		public static implicit operator bool(Object o)
		{
			return o != null && o.alive;
		}

		public static void Destroy(Object o)
		{
			Engine.Destroy(o);
		}

		public static void DestroyImmediate(Object o)
		{
			Engine.Destroy(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			(o as GameObject ?? ((Component)o).gameObject).kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.components.FirstOrDefault(c => c.alive && type.IsInstanceOfType(c));
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = (Transform)AddComponent(typeof(Transform));
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
			if (c is MonoBehaviour)
			{
				Engine.Send(c, "Awake", null);
				Engine.Send(c, "Main", null);
				Engine.starting.Add((MonoBehaviour)c);
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public void SendMessage(string message, object value)
		{
			Engine.SendToObjects(new[] { this }, message, value, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string message, object value, SendMessageOptions options)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(transform, all);
			Engine.SendToObjects(all, message, value, options);
		}

		static void Collect(Transform t, List<GameObject> all)
		{
			all.Add(t.gameObject);
			foreach (Transform child in t.children)
				Collect(child, all);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)gameObject.GetComponent(typeof(T));
		}

		public void BroadcastMessage(string message, object value, SendMessageOptions options)
		{
			gameObject.BroadcastMessage(message, value, options);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	// Plain: the world position and rotation are kept here, and moving a parent does not move its children.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public void Rotate(float x, float y, float z)
		{
			rotation = (rotation * Quaternion.Euler(x, y, z)).normalized;
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return Quaternion.Inverse(rotation) * (point - position);
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Transform Find(string childName)
		{
			return children.FirstOrDefault(c => c.gameObject.name == childName);
		}
	}
}
