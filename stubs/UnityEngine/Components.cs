// A plain stand-in for the game engine, not the engine: its components and assets keep the state
// that the scripts set, so that a host can show it. Nothing is drawn and no sound is played.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	// A box: its object's position, plus or minus localScale / 2.
	public class Collider : Component {
		public bool isTrigger;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}

	// Its renderer is its object's Renderer.
	public class ParticleSystem : Component {
		public Color startColor = new Color(1, 1, 1);
	}

	public class Collision {
		public Collider collider;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;
		// The clip that PlayOneShot played last.
		public AudioClip oneShot;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) {
			oneShot = clip;
		}
	}

	public class AudioClip : Object {
	}

	public class Material : Object {
	}

	public class Texture : Object {
	}

	public class Camera : Component {
		public int pixelWidth, pixelHeight;

		// The scene's first camera.
		public static Camera main {
			get {
				foreach (GameObject gameObject in Engine.scene)
					if (gameObject.GetComponent<Camera>() is Camera camera)
						return camera;
				return null;
			}
		}
	}
}
