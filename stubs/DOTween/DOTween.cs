// Stand-in for DOTween, the tweening library (namespace DG.Tweening), with only the members that
// the games call. Tweens move their target transforms on the engine's frames (linear ease), from
// where the target is when they start, and call OnComplete at the end; a killed tween stops where
// it is.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback ();

	public enum Ease
	{
		Linear
	}

	public enum PathType
	{
		CatmullRom
	}

	public enum PathMode
	{
		TopDown2D
	}

	public class Tweener
	{
		internal Transform target;
		internal bool paused;
		readonly float duration;
		readonly System.Action begin;
		readonly System.Action<float> apply;
		float delay, elapsed;
		int loops = 1;
		bool started;
		TweenCallback onComplete;

		/// <summary>
		/// begin reads the start value; apply sets the value at a fraction 0..1 of the way.
		/// </summary>
		internal Tweener (Transform target, float duration, System.Action begin, System.Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
			this.apply = apply;
			DOTween.tweens.Add (this);
		}

		public Tweener SetEase (Ease ease)
		{
			return this;
		}

		/// <summary>
		/// Plays the tween loops times over, from its start each time; -1 for ever.
		/// </summary>
		public Tweener SetLoops (int loops)
		{
			this.loops = loops;
			return this;
		}

		public Tweener SetDelay (float delay)
		{
			this.delay = delay;
			return this;
		}

		public Tweener OnComplete (TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		public float Elapsed ()
		{
			return elapsed;
		}

		public float Duration ()
		{
			return loops < 0 ? float.PositiveInfinity : duration * loops;
		}

		internal void update (float deltaTime)
		{
			if (paused)
				return;
			if (target.gone) {
				DOTween.tweens.Remove (this);
			} else if (delay > 0) {
				delay -= deltaTime;
			} else {
				if (!started)
					begin ();
				started = true;
				elapsed += deltaTime;
				if (elapsed < Duration ())
					apply (elapsed % duration / duration);
				else
					kill (true);
			}
		}

		internal void kill (bool complete)
		{
			DOTween.tweens.Remove (this);
			if (!complete)
				return;
			if (!started)
				begin ();
			apply (1);
			if (onComplete != null)
				onComplete ();
		}
	}

	public static class DOTween
	{
		internal static List<Tweener> tweens = new List<Tweener> ();

		internal static void update (float deltaTime)
		{
			foreach (Tweener t in tweens.ToArray ())
				if (tweens.Contains (t))
					t.update (deltaTime);
		}

		/// <summary>
		/// Kills every tween; complete first sends each to its end.
		/// </summary>
		public static void KillAll (bool complete = false)
		{
			foreach (Tweener t in tweens.ToArray ())
				t.kill (complete);
		}

		public static void Kill (object target, bool complete = false)
		{
			foreach (Tweener t in tweens.ToArray ())
				if (t.target == target)
					t.kill (complete);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove (this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero;
			return new Tweener (target, duration, () => start = target.position, t => target.position = start + (endValue - start) * t);
		}

		public static Tweener DOMoveY (this Transform target, float endValue, float duration)
		{
			float start = 0;
			return new Tweener (target, duration, () => start = target.position.y, t => {
				Vector3 p = target.position;
				p.y = start + (endValue - start) * t;
				target.position = p;
			});
		}

		public static Tweener DORotate (this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero;
			return new Tweener (target, duration, () => start = target.rotation.eulerAngles, t => target.rotation = new Quaternion { eulerAngles = start + (endValue - start) * t });
		}

		/// <summary>
		/// Shakes the local position by up to strength, less towards the end, and puts it back.
		/// </summary>
		public static Tweener DOShakePosition (this Transform target, float duration, Vector3 strength)
		{
			Vector3 start = Vector3.zero;
			return new Tweener (target, duration, () => start = target.localPosition, t => {
				Vector3 r = new Vector3 (Random.Range (-1f, 1f) * strength.x, Random.Range (-1f, 1f) * strength.y, Random.Range (-1f, 1f) * strength.z);
				target.localPosition = start + r * (1 - t);
			});
		}

		/// <summary>
		/// Moves along a Catmull-Rom curve from the start through the points of path.
		/// </summary>
		public static Tweener DOPath (this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
		{
			Vector3[] p = new Vector3[path.Length + 1];
			path.CopyTo (p, 1);
			return new Tweener (target, duration, () => p [0] = target.position, t => {
				int n = path.Length, i = System.Math.Min ((int)(t * n), n - 1);
				float f = t * n - i;
				Vector3 p0 = p [System.Math.Max (i - 1, 0)], p1 = p [i], p2 = p [i + 1], p3 = p [System.Math.Min (i + 2, n)];
				target.position = (p1 * 2 + (p2 - p0) * f + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (f * f) + (p1 * 3 - p0 - p2 * 3 + p3) * (f * f * f)) * 0.5f;
			});
		}

		public static void DOKill (this Transform target, bool complete)
		{
			DOTween.Kill (target, complete);
		}
	}
}
