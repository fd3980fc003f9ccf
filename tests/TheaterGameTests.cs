/*
 * Plays TheaterGame by tapping the kids in the order the prompt's step asks for. Four rounds in
 * order must win. A kid tapped out of turn must stand sad, sit again after a short wait, and lead
 * to a loss.
 */
using System.Linq;
using Xunit;

public class TheaterGameTests : Play
{
	/// <summary>
	/// The kids in the order the instruction counts.
	/// </summary>
	static KidBody[] ordered (TheaterGame game, string step)
	{
		// Step "1" orders kids by shirt number rising; any other step orders them falling.
		return game.kids.OrderBy (k => step == "1" ? k.NumberOnShirt : -k.NumberOnShirt).ToArray ();
	}

	[Fact]
	public void FourRoundsCountedRightWin ()
	{
		TheaterGame game = start<TheaterGame> ();
		relistens ("Sound: Count");
		for (int round = 0; round < 4; round++) {
			run ("wait 2");
			foreach (KidBody kid in ordered (game, last ("step:(-?1)")))
				Host.click (kid.gameObject);
			run ("wait 1.5");
		}
		Assert.Equal (1, result);
	}

	[Fact]
	public void KidsOutOfOrderLose ()
	{
		TheaterGame game = start<TheaterGame> ();
		run ("wait 2");
		KidBody[] kids = ordered (game, last ("step:(-?1)"));
		// Tapping the last kid in order first makes that kid stand with the sad face shown.
		Host.click (kids [2].gameObject);
		Assert.True (kids [2].isStanding);
		Assert.True (kids [2].headStateUp.Single (h => h.gameObject.activeInHierarchy).sadHead.enabled);
		run ("wait 0.6");
		Assert.False (kids [2].isStanding);
		Host.click (kids [1].gameObject);
		run ("wait 0.6");
		Host.click (kids [2].gameObject);
		Assert.Equal (0, result);
	}
}
