using UnityEngine;

namespace EduUtils.Interface
{
	/// <summary>
	/// The base of every game.
	/// </summary>
	public class MainGameScript : MonoBehaviour
	{
		/// <summary>
		/// How the game ended: 1 won, 0 lost; -1 while it runs. The host reads it.
		/// </summary>
		public int result = -1;

		/// <summary>
		/// The game is over: 1 won, 0 lost.
		/// </summary>
		public void die (int result)
		{
			this.result = result;
			Debug.Log ("die (" + result + ")");
		}
	}

	/// <summary>
	/// Shows the lives left as its active child objects, the hearts.
	/// </summary>
	public class LifeHUD : MonoBehaviour
	{
		/// <summary>
		/// Hides the last heart shown; returns the lives left.
		/// </summary>
		public int decreaseLifes ()
		{
			int left = 0;
			for (int i = 0; i < transform.childCount; i++)
				if (transform.GetChild (i).gameObject.activeSelf)
					left++;
			if (left > 0)
				transform.GetChild (--left).gameObject.SetActive (false);
			return left;
		}
	}
}
