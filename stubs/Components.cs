// Stand-in for the Unity engine's built-in components and assets (particles, colliders, rigidbodies, renderers, materials, textures, sprites, fonts, audio): state only, no rendering, physics or sound.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }

		// withChildren is ignored: only this system's state changes.
		public void Play(bool withChildren = true) { isPlaying = true; isPaused = false; }
		public void Pause(bool withChildren = true) { isPlaying = false; isPaused = true; }
		public void Stop(bool withChildren = true) { isPlaying = false; isPaused = false; }
		public void Clear(bool withChildren = true) { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	// A contact, made by the host: SendMessage("OnCollisionEnter", new Collision(collider)).
	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }

		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public float drag { get; set; }
		public Vector3 velocity { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Material sharedMaterial { get; set; }
		// The same material as sharedMaterial (Unity would copy it).
		public Material material { get => sharedMaterial; set => sharedMaterial = value; }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		// Each sprite has its own blank texture.
		public Texture2D texture { get; } = new Texture2D(1, 1);
	}

	public class Font : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		bool paused;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		// Stays true until Stop or Pause: clips have no length here.
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; paused = false; }
		public void Stop() { isPlaying = false; paused = false; }
		public void Pause() { if (isPlaying) paused = true; isPlaying = false; }
		public void UnPause() { if (paused) Play(); }
		public void PlayOneShot(AudioClip clip) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class AudioLowPassFilter : Behaviour { }
}
