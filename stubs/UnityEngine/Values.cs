// Stand-in for the Unity engine (UnityEngine): its value types and static helpers, with only the
// members that the games, EduUtils and the DOTween stand-in call.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (); } }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this (x, y, 0)
		{
		}

		public static Vector3 zero { get { return new Vector3 (); } }

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)System.Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float f)
		{
			return new Vector3 (a.x * f, a.y * f, a.z * f);
		}
	}

	/// <summary>
	/// A rotation, kept here as its Euler angles in degrees.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion (); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			return new Quaternion { eulerAngles = axis * angle };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color (float r, float g, float b) : this (r, g, b, 1f)
		{
		}
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / System.Math.PI);

		public static float Atan2 (float y, float x)
		{
			return (float)System.Math.Atan2 (y, x);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		public static float Range (float min, float max)
		{
			// Max is never reached here, since NextDouble stays below 1, unlike Unity, whose float
			// Range can return max.
			return min + (float)generator.NextDouble () * (max - min);
		}

		/// <summary>
		/// A whole number from min to max, max excluded.
		/// </summary>
		public static int Range (int min, int max)
		{
			return max > min ? generator.Next (min, max) : min;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			System.Console.WriteLine ("Warning: " + message);
		}
	}

	public static class Time
	{
		internal static int frames;

		/// <summary>
		/// A fixed 1/60 s step, and time counts frames at 60 per second, unlike Unity, which
		/// measures real frame time.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }

		public static float time { get { return frames / 60f; } }
	}

	public enum KeyCode
	{
		H,
		LeftAlt
	}

	/// <summary>
	/// What the player holds during the current frame; the host sets it (Engine.frame).
	/// </summary>
	public static class Input
	{
		internal static bool mouseButton;
		internal static KeyCode[] keys = new KeyCode[0];

		/// <summary>
		/// This stub never reports a touch, unlike Unity on touch devices.
		/// </summary>
		public static int touchCount { get { return 0; } }

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseButton;
		}

		public static bool GetKey (KeyCode key)
		{
			return System.Array.IndexOf (keys, key) >= 0;
		}
	}
}
