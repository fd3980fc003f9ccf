/*
 * Plays BirdieControler through scripted taps and waits, treating result 1 as a win and 0 as a
 * loss. Taps every half second must carry the bird to a win in 12 to 15 seconds of game time. Taps
 * every 0.3 seconds meet one rock, which costs a life; after more waiting without input the game
 * is lost.
 */
using UnityEngine;
using Xunit;

public class BirdieControlerTests : Play
{
	[Fact]
	public void TapsEveryHalfSecondCarryTheBirdToTheEnd ()
	{
		start<BirdieControler> ();
		while (result < 0)
			run ("tap", "wait 0.5");
		Assert.Equal (1, result);
		Assert.InRange (Time.time, 12, 15);
	}

	[Fact]
	public void ARockCostsALifeAndThreeFallsLose ()
	{
		BirdieControler bird = start<BirdieControler> ();
		// Stops after ten taps or as soon as the bird's object goes inactive.
		for (int i = 0; i < 10 && bird.gameObject.activeSelf; i++)
			run ("tap", "wait 0.3");
		Assert.Equal (1, count ("BAD HIT"));
		Assert.Equal (2, lives (bird.lifeHUD));
		run ("wait 1");
		Assert.True (bird.gameObject.activeSelf);
		run ("wait 10");
		Assert.Equal (0, result);
	}
}
