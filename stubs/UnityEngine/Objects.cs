// Stand-in for the Unity engine (UnityEngine): its objects, components and behaviours, with only
// the members that the games, EduUtils and the DOTween stand-in call. Engine.cs runs them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Copies the object of original with its children and components, named "name(Clone)".
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = source.copy (null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.awake (copy);
			if (original is GameObject)
				return (T)(Object)copy;
			return (T)(Object)copy.components [source.components.IndexOf ((Component)(Object)original)];
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			Transform transform = (original as GameObject ?? ((Component)(Object)original).gameObject).transform;
			return Instantiate (original, transform.position, transform.rotation);
		}

		/// <summary>
		/// The object goes at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			Engine.pending.Add (obj);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		bool active = true;
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes here; Unity would also send OnEnable or OnDisable to the object's
		/// behaviours.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			if (Engine.running && Engine.objects.Contains (this))
				Engine.message (c, "Awake");
			return c;
		}

		internal GameObject copy (Transform parent)
		{
			GameObject go = new GameObject (name);
			go.active = active;
			go.transform.parent = parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.rotation = transform.rotation;
			foreach (Component c in components)
				if (!(c is Transform))
					go.components.Add (c.copy (go));
			foreach (Transform child in transform.children)
				child.gameObject.copy (go.transform);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal bool gone { get { return destroyed || gameObject.destroyed; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component copy (GameObject go)
		{
			Component c = (Component)MemberwiseClone ();
			c.gameObject = go;
			if (c is MonoBehaviour b)
				b.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Runs routine up to its first yield now, and on from there on the engine's frames.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add (c);
			Engine.step (c);
			return c;
		}

		public void StopCoroutine (Coroutine routine)
		{
			Engine.routines.Remove (routine);
		}

		public void Invoke (string methodName, float time)
		{
			InvokeRepeating (methodName, time, 0);
		}

		/// <summary>
		/// Calls methodName in time seconds, then every repeatRate seconds (0: once).
		/// </summary>
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke ()
		{
			Engine.invokes.RemoveAll (i => i.owner == this);
		}

		public void CancelInvoke (string methodName)
		{
			Engine.invokes.RemoveAll (i => i.owner == this && i.method == methodName);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation;

		/// <summary>
		/// The world position: a child moves with its parent.
		/// </summary>
		public Vector3 position {
			// World position is parent position plus local offset; unlike Unity, parent rotation
			// and scale are ignored.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
