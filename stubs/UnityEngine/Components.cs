// Stand-in for the Unity engine's built-in components. Plain stand-ins: they hold their state, with no
// rendering, physics simulation, sound or navigation mesh. NavMeshAgent walks straight to its
// destination, and Animator calls OnAnimatorMove while enabled (both advanced by Host each frame).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The enabled camera tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					Camera c = go.GetComponent<Camera> ();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public float speed = 1f;

		// A trigger reads back true through GetBool.
		public void SetTrigger (string name) { parameters[name] = true; }
		public void SetBool (string name, bool value) { parameters[name] = value; }
		public void SetInteger (string name, int value) { parameters[name] = value; }
		public void SetFloat (string name, float value) { parameters[name] = value; }
		public bool GetBool (string name) { return Get<bool> (name); }
		public int GetInteger (string name) { return Get<int> (name); }
		public float GetFloat (string name) { return Get<float> (name); }

		T Get<T> (string name)
		{
			object value;
			return parameters.TryGetValue (name, out value) && value is T ? (T)value : default (T);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool isPlaying { get; private set; }
		public readonly List<AudioClip> playedOneShots = new List<AudioClip> ();

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { playedOneShots.Add (clip); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public RigidbodyConstraints constraints;
		public int forcesAdded;

		public void AddForce (Vector3 force)
		{
			velocity = velocity + force / mass;
			forcesAdded++;
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 relativeForce;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The Rigidbody on the collider's object or a parent.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody body = t.GetComponent<Rigidbody> ();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class CharacterController : Collider { }

	// Collision data, made by the host's part as Unity's physics would make it.
	public class Collision
	{
		public Collision (Collider collider, params ContactPoint[] contacts)
		{
			this.collider = collider;
			this.contacts = contacts;
		}

		public Collider collider { get; private set; }
		public ContactPoint[] contacts { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct ContactPoint
	{
		public ContactPoint (Vector3 point) { this.point = point; }

		public Vector3 point { get; private set; }
	}

	public class ControllerColliderHit
	{
		public ControllerColliderHit (Collider collider, Vector3 moveDirection)
		{
			this.collider = collider;
			this.moveDirection = moveDirection;
		}

		public Collider collider { get; private set; }
		public Vector3 moveDirection { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	// Unity 5 keeps NavMeshAgent in UnityEngine. Walks straight toward its destination at speed,
	// stopping exactly on it; still until a destination is set.
	// A new destination's path is computed at the agent's next step; until then pathPending is true
	// and remainingDistance still measures the old path (0 when there was none).
	public class NavMeshAgent : Behaviour
	{
		Vector3 target, requested;
		bool hasDestination;

		public float speed = 3.5f;

		public bool pathPending { get; private set; }

		public Vector3 destination {
			get { return pathPending ? requested : hasDestination ? target : transform.position; }
			set { requested = value; pathPending = true; }
		}

		public float remainingDistance { get { return hasDestination ? Vector3.Distance (transform.position, target) : 0f; } }

		internal void Move (float deltaTime)
		{
			if (pathPending) { target = requested; hasDestination = true; pathPending = false; }
			if (hasDestination) transform.position = Vector3.MoveTowards (transform.position, target, speed * deltaTime);
		}
	}
}
