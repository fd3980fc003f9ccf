using UnityEngine;

/// <summary>
/// A button of the merge game.
/// </summary>
public class ButtonObject : MonoBehaviour
{
	/// <summary>
	/// The point its button flies to.
	/// </summary>
	public Vector3 destionation;
}
