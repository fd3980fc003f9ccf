/*
 * Plays GeometricColoredPuzzle by tapping enabled bricks whose shown index does or does not match
 * the shape the row needs next. Six rows must win. Wrong shapes must lose.
 */
using System.Linq;
using UnityEngine;
using EduUtils.Visual;
using Xunit;

public class GeometricColoredPuzzleTests : Play
{
	/// <summary>
	/// Taps brick number which of those on the left that have (or have not) the shape the row
	/// asks for next.
	/// </summary>
	static void tap (GeometricColoredPuzzle game, bool right, int which = 0)
	{
		// Bricks are found across the whole scene by an ObjectSequence whose name contains Brick.
		ObjectSequence[] bricks = Engine.scene.Select (o => o.GetComponent<ObjectSequence> ()).Where (s => s != null && s.name.Contains ("Brick")).ToArray ();
		// The row is the placed bricks: collider off and at the starting row height.
		ObjectSequence[] row = bricks.Where (b => !b.GetComponent<BoxCollider2D> ().enabled && b.transform.position.y == game.startBrickYPos).ToArray ();
		// With three placed the wanted shape is the middle one's, otherwise the first's.
		uint wanted = row [row.Length == 3 ? 1 : 0].CurrentChildIndex;
		Host.click (bricks.Where (b => b.GetComponent<BoxCollider2D> ().enabled && (b.CurrentChildIndex == wanted) == right).ElementAt (which).gameObject);
	}

	[Fact]
	public void SixRowsOfThePatternWin ()
	{
		GeometricColoredPuzzle game = start<GeometricColoredPuzzle> ();
		while (result < 0) {
			tap (game, true);
			run ("wait 1.5");
		}
		// Twelve good taps over six rows means two taps per row.
		Assert.Equal (12, count ("GOOD CLICK"));
		Assert.Equal (1, result);
	}

	[Fact]
	public void ThreeWrongShapesLose ()
	{
		GeometricColoredPuzzle game = start<GeometricColoredPuzzle> ();
		tap (game, false);
		tap (game, false);
		Assert.Equal (2, lives (game.lifeHUD));
		tap (game, false, 1);
		tap (game, true);
		tap (game, false);
		Assert.Equal (0, result);
	}
}
