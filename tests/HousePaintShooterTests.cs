/*
 * Plays HousePaintShooter by tapping the house named in the last prompt. Every house painted must
 * win after 16 good taps. Wrong houses must lose.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HousePaintShooterTests : Play
{
	[Fact]
	public void PaintingEveryHouseWins ()
	{
		start<HousePaintShooter> ();
		while (result < 0)
			run ("click House" + last ("House to shoot: (\\d)"), "wait 1.5");
		Assert.Equal (16, count ("GOOD CLICK"));
		Assert.Equal (1, result);
	}

	[Fact]
	public void ThreeWrongHousesLose ()
	{
		HousePaintShooter game = start<HousePaintShooter> ();
		// The wrong houses come from the first prompt only and are tapped without waiting, so the
		// target does not change.
		GameObject[] wrong = game.houses.Where (h => h.name != "House" + last ("House to shoot: (\\d)")).ToArray ();
		Host.click (wrong [0]);
		Host.click (wrong [0]);
		Host.click (wrong [1]);
		Assert.Equal (1, lives (game.lifeHUD));
		Host.click (wrong [2]);
		Assert.Equal (0, result);
	}
}
