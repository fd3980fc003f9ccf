using UnityEngine;

/// <summary>
/// Scrolls the level left by a fixed step each frame until x reaches -134.1, then ends the bird
/// game.
/// </summary>
public class MapMover : MonoBehaviour
{
	/// <summary>
	/// The bird in the game.
	/// </summary>
	public BirdieControler bird;
	/// <summary>
	/// The speed of the map going left.
	/// </summary>
	public float speed = 0.1f;

	void Update ()
	{
		if (transform.position.x >= -134.1f)
			transform.position -= new Vector3 (speed, 0, 0);
		else {
			bird.doneGame ();
			enabled = false;
		}
	}
}
