using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.GameUtil
{
	/// <summary>
	/// How a Randomizer draws its numbers from min..max.
	/// </summary>
	public abstract class RandomizerRule
	{
		protected int min, max;

		internal void init (int min, int max)
		{
			this.min = min;
			this.max = max;
			Reset ();
		}

		public abstract bool hasNumbersLeft ();

		public abstract void Reset ();

		internal abstract int next ();
	}

	public static class RandomizerRules
	{
		/// <summary>
		/// Draws every number of min..max once, until Reset fills the pool again.
		/// </summary>
		public class NoRepeat : RandomizerRule
		{
			List<int> pool = new List<int> ();

			public override bool hasNumbersLeft ()
			{
				return pool.Count > 0;
			}

			public override void Reset ()
			{
				pool.Clear ();
				for (int i = min; i <= max; i++)
					pool.Add (i);
			}

			internal override int next ()
			{
				int i = Random.Range (0, pool.Count);
				int number = pool [i];
				pool.RemoveAt (i);
				return number;
			}
		}

		/// <summary>
		/// Never runs out, and never draws the same number twice in a row.
		/// </summary>
		public class SemiRandom : RandomizerRule
		{
			int last;

			public override bool hasNumbersLeft ()
			{
				return true;
			}

			public override void Reset ()
			{
				last = min - 1;
			}

			internal override int next ()
			{
				int number = Random.Range (min, last < min ? max + 1 : max);
				if (last >= min && number >= last)
					number++;
				return last = number;
			}
		}
	}

	/// <summary>
	/// Draws whole numbers from min..max, both included, or indices of an array, by its rule.
	/// </summary>
	public class Randomizer
	{
		public RandomizerRule randomRule;
		bool autoReset;

		public Randomizer (int min, int max) : this (min, max, true)
		{
		}

		/// <summary>
		/// With autoReset, an empty pool fills itself again before a draw.
		/// </summary>
		public Randomizer (int min, int max, bool autoReset) : this (new RandomizerRules.NoRepeat (), min, max, autoReset)
		{
		}

		public Randomizer (System.Array array) : this (array, true)
		{
		}

		public Randomizer (System.Array array, bool autoReset) : this (0, array.Length - 1, autoReset)
		{
		}

		Randomizer (RandomizerRule rule, int min, int max, bool autoReset)
		{
			randomRule = rule;
			rule.init (min, max);
			this.autoReset = autoReset;
		}

		public static Randomizer CreateRandomizer<TRule> (System.Array array) where TRule : RandomizerRule, new()
		{
			return new Randomizer (new TRule (), 0, array.Length - 1, true);
		}

		public int getRandom ()
		{
			return getRandom (autoReset);
		}

		public int getRandom (bool autoReset)
		{
			if (autoReset && !randomRule.hasNumbersLeft ())
				randomRule.Reset ();
			return randomRule.next ();
		}
	}

	/// <summary>
	/// Tween times for a speed of distance units per time seconds.
	/// </summary>
	public class TimeCalculator
	{
		float distance, time;

		public TimeCalculator (float distance, float time)
		{
			this.distance = distance;
			this.time = time;
		}

		public float calcTime (Vector3 from, Vector3 to)
		{
			return Vector3.Distance (from, to) / distance * time;
		}
	}

	public static class GameObjectExtensions
	{
		public static T GetOrAddComponent<T> (this GameObject gameObject) where T : Component, new()
		{
			T component = gameObject.GetComponent<T> ();
			return component != null ? component : gameObject.AddComponent<T> ();
		}
	}
}
