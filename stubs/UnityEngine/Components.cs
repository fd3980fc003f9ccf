// Stand-in for the Unity engine (UnityEngine): the built-in components that the games and
// EduUtils use. Nothing is drawn or heard: a sprite is its settings, and a sound that starts
// prints a line naming its clip. Engine.cs moves the bodies and finds the overlaps.
namespace UnityEngine
{
	public class SpriteRenderer : Behaviour
	{
		public Color color = new Color (1, 1, 1);
		public int sortingOrder;
		public Bounds bounds = new Bounds { size = new Vector3 (1, 1) };
	}

	public class Animator : Behaviour
	{
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
	}

	/// <summary>
	/// A 2D body: it falls under gravity unless it is kinematic; drag slows it down.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		public float drag;

		/// <summary>
		/// Adds force / mass for one step's time to the velocity.
		/// </summary>
		public void AddForce (Vector2 force)
		{
			velocity.x += force.x / mass * Time.deltaTime;
			velocity.y += force.y / mass * Time.deltaTime;
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// The clip's length in seconds.
		/// </summary>
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		float startedAt;

		/// <summary>
		/// Plays on the engine's clock for the clip's length, or for ever when it loops.
		/// </summary>
		public bool isPlaying { get { return playing && (loop || Time.time < startedAt + clip.length); } }

		public void Play ()
		{
			playing = true;
			startedAt = Time.time;
			System.Console.WriteLine ("Sound: " + clip.name);
		}
	}

	/// <summary>
	/// Plays from the first time it is asked whether it is alive, for duration seconds.
	/// </summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		float startedAt = -1;

		public bool IsAlive ()
		{
			if (startedAt < 0)
				startedAt = Time.time;
			return Time.time < startedAt + duration;
		}
	}
}
