/*
 * Plays GemPieMaker by reading the asked pie count and jam from the log, tapping that many pie
 * buttons, then a jar. Five rounds with the right jar must win. Wrong jars must use up the lives
 * and lose.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GemPieMakerTests : Play
{
	int pies;
	string jam;

	/// <summary>
	/// Taps Pie0 up to the asked count, so the pies come from the first buttons.
	/// </summary>
	void asked ()
	{
		pies = int.Parse (last ("Asking for (\\d) pies"));
		jam = last ("pies of type (\\w+)");
		for (int i = 0; i < pies; i++)
			run ("click Pie" + i);
	}

	[Fact]
	public void FiveRoundsOfPiesAndJamWin ()
	{
		start<GemPieMaker> ();
		for (int round = 0; round < 5; round++) {
			asked ();
			if (round == 0)
				relistens ("Sound: " + jam + " jam");
			run ("click " + jam, "wait 8");
		}
		Assert.Equal (1, result);
	}

	[Fact]
	public void ThreeWrongJarsLose ()
	{
		GemPieMaker game = start<GemPieMaker> ();
		asked ();
		// Every wrong jar once and then the first wrong jar again leave one life.
		foreach (GameObject jar in game.jars.Where (j => j.name != jam))
			Host.click (jar);
		Host.click (game.jars.First (j => j.name != jam));
		Assert.Equal (1, lives (game.lifeHUD));
		run ("click " + jam, "wait 8");
		asked ();
		Host.click (game.jars.First (j => j.name != jam));
		Assert.Equal (0, result);
	}
}
