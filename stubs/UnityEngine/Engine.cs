// A plain stand-in for the game engine, not the engine: the host's side of it. It keeps the scene,
// loads levels through the host's loader and runs frames: Start, Update, a plain physics step with
// no solver, OnGUI, then the level load that a script asked for.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> scene = new List<GameObject>();
		// What the GUI drew in the last frame.
		public static readonly List<(string style, string text, Rect rect)> drawn = new List<(string style, string text, Rect rect)>();
		// The host's click for the next frame, in screen points from the top left.
		public static Vector3? click;
		// Builds the level of the name given.
		public static Action<string> loader;
		static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

		// An object kept out of the scene: Find does not see it and its scripts do not run.
		public static GameObject Prefab(string name) {
			GameObject prefab = new GameObject(name);
			scene.Remove(prefab);
			return prefab;
		}

		public static void Load(string name) {
			foreach (GameObject gameObject in scene)
				gameObject.destroyed = true;
			scene.Clear();
			contacts.Clear();
			Application.nextLevel = null;
			Application.loadedLevelName = name;
			Random.generator = new System.Random(0);
			if (loader != null)
				loader(name);
		}

		public static void Step() {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in scene)
				foreach (Component component in gameObject.components)
					if (component is MonoBehaviour behaviour)
						behaviours.Add(behaviour);
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.started) {
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in behaviours)
				Send(behaviour, "Update");
			Physics();
			drawn.Clear();
			foreach (MonoBehaviour behaviour in behaviours)
				Send(behaviour, "OnGUI");
			click = null;
			if (Application.nextLevel != null)
				Load(Application.nextLevel);
		}

		// Calls a script message by name, public or private, as the engine does.
		static void Send(Component component, string message, params object[] arguments) {
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (component.alive && method != null)
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}

		static void Physics() {
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject gameObject in scene)
				if (gameObject.collider != null)
					colliders.Add(gameObject.collider);
			foreach (GameObject gameObject in scene) {
				Rigidbody body = gameObject.rigidbody;
				if (body == null)
					continue;
				Vector3 velocity = body.velocity;
				if (body.useGravity)
					velocity.y -= 9.81f * Time.deltaTime;
				Vector3 next = body.position + velocity * Time.deltaTime;
				// A solid box below that it reaches stops its fall.
				if (body.useGravity)
					foreach (Collider other in colliders) {
						Vector3 apart = next - other.transform.position, reach = (gameObject.transform.localScale + other.transform.localScale) * 0.5f;
						float top = other.transform.position.y + other.transform.localScale.y / 2;
						if (other.gameObject != gameObject && !other.isTrigger && Math.Abs(apart.x) < reach.x && Math.Abs(apart.z) < reach.z
						    && top <= body.position.y && top >= next.y - gameObject.transform.localScale.y / 2) {
							next.y = top + gameObject.transform.localScale.y / 2;
							velocity.y = 0;
						}
					}
				body.velocity = velocity;
				body.position = next;
			}

			// Each contact keeps the kind it began with; all are found before any script is told.
			List<(Collider, Collider, string)> told = new List<(Collider, Collider, string)>();
			foreach (KeyValuePair<(Collider, Collider), bool> contact in new List<KeyValuePair<(Collider, Collider), bool>>(contacts)) {
				(Collider a, Collider b) = contact.Key;
				if (!a.alive || !b.alive || !Touch(a, b)) {
					contacts.Remove(contact.Key);
					if (a.alive && b.alive)
						told.Add((a, b, contact.Value ? "OnTriggerExit" : "OnCollisionExit"));
				}
			}
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if ((a.rigidbody != null || b.rigidbody != null) && !contacts.ContainsKey((a, b)) && Touch(a, b)) {
						contacts[(a, b)] = a.isTrigger || b.isTrigger;
						told.Add((a, b, contacts[(a, b)] ? "OnTriggerEnter" : "OnCollisionEnter"));
					}
				}
			foreach ((Collider a, Collider b, string message) in told) {
				Tell(a, b, message);
				Tell(b, a, message);
			}
		}

		static void Tell(Collider receiver, Collider other, string message) {
			object argument = message.StartsWith("OnTrigger") ? other : new Collision { collider = other };
			foreach (Component component in receiver.gameObject.components)
				Send(component, message, argument);
		}

		// Touching counts, within a hair, as overlapping does.
		static bool Touch(Collider a, Collider b) {
			Vector3 apart = a.transform.position - b.transform.position, reach = (a.transform.localScale + b.transform.localScale) * 0.5f;
			return Math.Abs(apart.x) <= reach.x + 1e-4f && Math.Abs(apart.y) <= reach.y + 1e-4f && Math.Abs(apart.z) <= reach.z + 1e-4f;
		}
	}
}
