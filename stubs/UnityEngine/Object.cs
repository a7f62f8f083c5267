// A plain stand-in for the game engine, not the engine: its objects, components and transforms,
// with only the members that the scripts in src/ and a host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal virtual bool alive { get { return true; } }

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || !a.alive, bNull = (object)b == null || !b.alive;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		// Puts a live copy of a prefab or object into the scene, with copies of its components'
		// fields; a list gets a list of its own.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject(from.name) { tag = from.tag };
			copy.transform.position = position;
			copy.transform.localScale = from.transform.localScale;
			foreach (Component component in from.components) {
				Component added = copy.Add((Component)Activator.CreateInstance(component.GetType()));
				for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue(component);
						field.SetValue(added, value is IList ? Activator.CreateInstance(value.GetType(), value) : value);
					}
			}
			return copy;
		}

		// Takes the object and its children out of the scene at once.
		public static void Destroy(Object obj) {
			GameObject gameObject = (GameObject)obj;
			gameObject.destroyed = true;
			Engine.scene.Remove(gameObject);
			foreach (Transform child in gameObject.transform.children)
				Destroy(child.gameObject);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		internal override bool alive { get { return !destroyed; } }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T AddComponent<T>() where T : Component, new() {
			return (T)Add(new T());
		}

		internal Component Add(Component component) {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return GetComponents<T>().FirstOrDefault();
		}

		// A destroyed object's components are gone, as in the engine.
		public T[] GetComponents<T>() where T : Component {
			if (destroyed)
				throw new InvalidOperationException("The GameObject " + name + " has been destroyed but you are still trying to access it.");
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		// Itself first, then its live descendants.
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			if (alive) {
				found.AddRange(GetComponents<T>());
				foreach (Transform child in transform.children)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public static GameObject Find(string name) {
			return Engine.scene.Find(gameObject => gameObject.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool started;
		internal override bool alive { get { return gameObject.alive; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class MonoBehaviour : Component {
	}

	// Positions are the world's; a parent only joins its children's lifetimes to its own.
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set { parentTransform = value; value.children.Add(this); }
		}
	}
}
