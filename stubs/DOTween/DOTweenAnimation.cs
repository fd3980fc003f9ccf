// Stand-in for DOTween's DOTweenAnimation component (namespace DG.Tweening): from Start it moves
// its own transform to endValueV3 over duration seconds, loops times (-1: for ever).
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public Vector3 endValueV3;
		public float duration = 1;
		public int loops = -1;
		Tweener tween;

		void Start ()
		{
			tween = transform.DOMove (endValueV3, duration).SetLoops (loops);
		}

		public void DOPause ()
		{
			tween.paused = true;
		}

		public void DOPlay ()
		{
			tween.paused = false;
		}
	}
}
