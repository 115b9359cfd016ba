// Plain stand-in for the Unity engine, which can't run here: objects, components, audio and a
// physics of spheres, only as far as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a ? a : null, b ? b : null);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public static void Destroy(Object obj)
		{
			if (!obj)
				return;
			// Marked destroyed at once, so it tests false in the same frame; Unity delays
			// destruction until after the current Update loop.
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				foreach (Component part in gameObject.components)
					part.destroyed = true;
				Engine.objects.Remove(gameObject);
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObject = target is Component ? ((Component)target).gameObject : (GameObject)target;
			gameObject.keptOnLoad = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			// Only Awake is called here; Unity also calls OnEnable on an enabled behaviour, which
			// this stub never calls.
			Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation = Quaternion.identity;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true until Stop, whatever the clip; in Unity it turns false when a
			// clip that doesn't loop ends.
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			// Only records the clip and point; Unity plays it from a temporary GameObject with an
			// AudioSource.
			Engine.clipsPlayed.Add(new PlayedClip(clip, position));
		}
	}

	public static class AudioListener
	{
		public static float volume = 1.0f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	/// <summary>
	/// A sphere of the given radius around its transform's position.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// Nearest enabled collider the ray meets within maxDistance; one the ray starts inside is
		/// left out.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (Collider collider in Engine.EnabledColliders())
			{
				Vector3 toCentre = collider.transform.position - ray.origin;
				float along = toCentre.x * ray.direction.x + toCentre.y * ray.direction.y + toCentre.z * ray.direction.z;
				float radiusSquared = collider.radius * collider.radius;
				float offSquared = toCentre.sqrMagnitude - along * along;
				if (toCentre.sqrMagnitude < radiusSquared || offSquared > radiusSquared)
					continue;
				float distance = along - (float)Math.Sqrt(radiusSquared - offSquared);
				if (distance >= 0 && distance <= nearest)
				{
					nearest = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
