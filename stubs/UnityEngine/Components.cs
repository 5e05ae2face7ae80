// A stand-in for Unity's engine (UnityEngine): the built-in components, kept as plain values.
using System;

namespace UnityEngine
{
	// No physics engine runs: the values are kept, and the host delivers contacts.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public float maxAngularVelocity = 7f;
		public Quaternion inertiaTensorRotation = Quaternion.identity;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force)
		{
			// Velocity changes at once, by force / mass × fixedDeltaTime: 10 along x on a mass of
			// 2 adds 0.1 with the default 0.02. Unity instead applies the force during the next
			// physics step, so velocity read right after the call differs.
			velocity = velocity + force / mass * Time.fixedDeltaTime;
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		public void Sleep()
		{
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider
	{
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
	}

	// Made by the host for each contact it delivers.
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Collision(Collider collider, params ContactPoint[] contacts) { this.collider = collider; this.contacts = contacts; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public enum PhysicMaterialCombine { Average, Multiply, Minimum, Maximum }

	public class PhysicMaterial : Object
	{
		public float dynamicFriction;
		public float staticFriction;
		public float bounciness;
		public PhysicMaterialCombine frictionCombine;
		public PhysicMaterialCombine bounceCombine;
		public PhysicMaterial(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }

	// Plays nothing: it keeps its state, and a clip played at a point is logged.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public AudioVelocityUpdateMode velocityUpdateMode;
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true until Pause or Stop, even after the clip's length has passed. In
		/// Unity it turns false when a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Debug.Log("PlayOneShot: " + (clip ? clip.name : "none")); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Debug.Log("PlayClipAtPoint: " + (clip ? clip.name : "none"));
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		/// <summary>
		/// propertyName is ignored: any name sets mainTextureOffset, while Unity sets the property
		/// with that name.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class TrailRenderer : Renderer
	{
		public float time;
		public float startWidth;
		public float endWidth;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		// One-shot bursts asked with Emit().
		public int emitted;
		public void Emit() { emitted++; }
	}

	public class ParticleAnimator : Component
	{
		public bool autodestruct;
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		internal Animation owner;
		public float normalizedTime
		{
			get { return owner.time / owner.clip.length; }
			set { owner.time = value * owner.clip.length; }
		}
	}

	// One clip that plays by itself from the load and stops at its end.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		internal float time;
		internal bool playing = true;

		public bool IsPlaying(string name) { return playing && clip != null && clip.name == name; }
		public void Stop() { playing = false; }
		public AnimationState this[string name] { get { return clip != null && clip.name == name ? new AnimationState { owner = this } : null; } }

		internal void Advance(float deltaTime)
		{
			if (!playing || clip == null)
				return;
			time += deltaTime;
			if (time >= clip.length)
				playing = false;
		}
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUIText : GUIElement
	{
		public string text = string.Empty;
		public Font font;
		public Vector2 pixelOffset;
		Material textMaterial = new Material();
		// Never null: setting null keeps a material of its own, as Unity's font material does.
		public Material material { get { return textMaterial; } set { textMaterial = value ?? new Material(); } }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}
}
