// A plain stand-in for the Unity engine's scene objects (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, BoxCollider), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, == is not overloaded, so a destroyed object does not compare equal to null;
	/// only Find and GetComponent skip destroyed objects.
	/// </summary>
	public class Object
	{
		// Time.timeSinceLevelLoad at which Destroy takes effect; never while it stays infinite.
		internal float destroy_time = float.PositiveInfinity;

		public virtual string name { get; set; }

		internal bool destroyed
		{
			get { return Time.timeSinceLevelLoad >= destroy_time; }
		}

		/// <summary>
		/// Unity removes the object after the current frame's updates; here it counts as destroyed
		/// at once, since destroy_time becomes the current time.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		// The object goes once t more seconds of Time.timeSinceLevelLoad have passed.
		public static void Destroy(Object obj, float t)
		{
			obj.destroy_time = Mathf.Min(obj.destroy_time, Time.timeSinceLevelLoad + t);
		}
	}

	public class GameObject : Object
	{
		private static List<GameObject> live_objects = new List<GameObject>();

		private List<Component> components = new List<Component>();
		private Transform m_transform;

		public GameObject(string name)
		{
			this.name = name;
			m_transform = AddComponent<Transform>();
			RemoveDestroyed();
			live_objects.Add(this);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public static GameObject Find(string name)
		{
			RemoveDestroyed();
			foreach (GameObject obj in live_objects) {
				if (obj.name == name) return obj;
			}
			return null;
		}

		private static void RemoveDestroyed()
		{
			live_objects.RemoveAll(obj => obj.destroyed);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			components.RemoveAll(c => c.destroyed);
			foreach (Component c in components) {
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
	}

	// An axis-aligned box centred at its object's position + center.
	public class BoxCollider : Component
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		// Slab method. A ray starting inside the box does not hit it, as in the engine.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 c = transform.position + center;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - Math.Abs(size.x) * 0.5f, c.y - Math.Abs(size.y) * 0.5f, c.z - Math.Abs(size.z) * 0.5f };
			float[] hi = { c.x + Math.Abs(size.x) * 0.5f, c.y + Math.Abs(size.y) * 0.5f, c.z + Math.Abs(size.z) * 0.5f };
			float t_near = float.NegativeInfinity;
			float t_far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0f) {
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				t_near = Math.Max(t_near, t1);
				t_far = Math.Min(t_far, t2);
			}
			if (t_near > t_far || t_near < 0f || t_near > maxDistance) return false;
			hitInfo.point = ray.GetPoint(t_near);
			return true;
		}
	}
}
