using UnityEngine;

namespace EduUtils.Visual
{
	/// <summary>
	/// Shows exactly one of its child objects.
	/// </summary>
	public class ObjectSequence : MonoBehaviour
	{
		uint currentChildIndex;

		/// <summary>
		/// Its transform's direct children.
		/// </summary>
		public GameObject[] children {
			get {
				GameObject[] all = new GameObject[transform.childCount];
				for (int i = 0; i < all.Length; i++)
					all [i] = transform.GetChild (i).gameObject;
				return all;
			}
		}

		public GameObject CurrentChild { get { return children [currentChildIndex]; } }

		/// <summary>
		/// Setting it shows that child and hides the others.
		/// </summary>
		public uint CurrentChildIndex {
			get { return currentChildIndex; }
			set {
				currentChildIndex = value;
				GameObject[] all = children;
				for (int i = 0; i < all.Length; i++)
					all [i].SetActive (i == value);
			}
		}

		public void setCurrentChildIndex (int index)
		{
			CurrentChildIndex = (uint)index;
		}

		void Awake ()
		{
			CurrentChildIndex = currentChildIndex;
		}
	}

	[System.Serializable]
	public class MultiDimensionalSpriteArray
	{
		public ObjectSequence[] elements;
	}

	[System.Serializable]
	public class MultiDimensionalGameObjectArray
	{
		public GameObject[] elements;
	}
}
