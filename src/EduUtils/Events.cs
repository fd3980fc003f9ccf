using UnityEngine;

namespace EduUtils.Events
{
	public enum MouseEventType
	{
		MouseDown,
		MOUSE_UP,
		onMouseDown = MouseDown
	}

	/// <summary>
	/// Raises MouseEvent on the taps its object takes, with the object's T as the target.
	/// </summary>
	public class GenericMouseEvent<T> : MonoBehaviour
	{
		public delegate void MouseEventHandler (T target, MouseEventType type);

		public event MouseEventHandler MouseEvent;

		protected virtual T target { get { return GetComponent<T> (); } }

		void OnMouseDown ()
		{
			raise (MouseEventType.MouseDown);
		}

		void OnMouseUp ()
		{
			raise (MouseEventType.MOUSE_UP);
		}

		void raise (MouseEventType type)
		{
			if (MouseEvent != null)
				MouseEvent (target, type);
		}
	}

	/// <summary>
	/// Mouse events with the tapped object itself as the target.
	/// </summary>
	public class MouseEventSystem : GenericMouseEvent<GameObject>
	{
		protected override GameObject target { get { return gameObject; } }
	}

	public class SequenceMouseEvent : GenericMouseEvent<EduUtils.Visual.ObjectSequence>
	{
	}

	/// <summary>
	/// Raises ParticleSystemDone once the ParticleSystem on its object has finished.
	/// </summary>
	public class ParticleSystemEvent : MonoBehaviour
	{
		public delegate void ParticleSystemDoneHandler (ParticleSystemEvent target);

		public event ParticleSystemDoneHandler ParticleSystemDone;

		bool done;

		void Update ()
		{
			if (done || GetComponent<ParticleSystem> ().IsAlive ())
				return;
			done = true;
			if (ParticleSystemDone != null)
				ParticleSystemDone (this);
			finished ();
		}

		protected virtual void finished ()
		{
		}
	}

	/// <summary>
	/// Also destroys its object once the particle system has finished.
	/// </summary>
	public class ParticleSystemCleaner : ParticleSystemEvent
	{
		protected override void finished ()
		{
			Destroy (gameObject);
		}
	}
}
