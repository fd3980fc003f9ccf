/*
 * Plays FindBrickByColor by tapping bricks whose shown child does or does not name the colour last
 * asked for in the log. Right bricks on rows 1 to 3 for three crossings must win. Wrong bricks
 * must end the game as a loss.
 */
using System.Linq;
using Xunit;

public class FindBrickByColorTests : Play
{
	/// <summary>
	/// Taps, in the brick set on screen, brick number which of those in row that are (or are not)
	/// of the asked colour.
	/// </summary>
	void tap (FindBrickByColor game, int row, bool right, int which = 0)
	{
		// Uses the first brick set while its parent sits at y 0 and the second set otherwise.
		var set = game.brickParents [0].position.y == 0 ? game.bricks : game.secondBricks;
		string colour = last ("Color to click: (\\w+)");
		// which picks among the matching bricks of that row, so which 1 taps a second, different
		// brick.
		Host.click (set [row].elements.Where (b => (b.CurrentChild.name == colour) == right).ElementAt (which).gameObject);
	}

	[Fact]
	public void ThreeCrossingsOnTheAskedColourWin ()
	{
		FindBrickByColor game = start<FindBrickByColor> ();
		relistens ("Sound: Cross on the");
		// Row 2's first brick starts tinted; the first right tap on row 1 turns that tint off.
		_2dxFX_Color tint = game.bricks [2].elements [0].CurrentChild.GetComponent<_2dxFX_Color> ();
		Assert.True (tint.enabled);
		for (int crossing = 0; crossing < 3; crossing++) {
			for (int row = 1; row < 4; row++) {
				tap (game, row, true);
				run ("wait 2");
				if (crossing == 0 && row == 1)
					Assert.False (tint.enabled);
			}
			run ("wait 3");
		}
		Assert.Equal (1, result);
	}

	[Fact]
	public void ThreeWrongBricksLose ()
	{
		FindBrickByColor game = start<FindBrickByColor> ();
		tap (game, 2, false);
		tap (game, 1, false);
		tap (game, 1, false);
		Assert.Equal (2, lives (game.lifeHUD));
		tap (game, 1, true);
		run ("wait 2");
		tap (game, 2, false);
		tap (game, 2, false, 1);
		Assert.Equal (0, result);
	}
}
