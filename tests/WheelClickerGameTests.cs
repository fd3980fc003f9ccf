/*
 * Taps falling wheels that do or don't match the last announced size, checking that fifteen good
 * clicks win, with the asked size changing on the way, and three bad clicks lose.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WheelClickerGameTests : Play
{
	/// <summary>
	/// Taps the first falling wheel of (or not of) the asked size, if one is there.
	/// </summary>
	void tap (bool right)
	{
		string size = last ("^(Big|Small) wheels");
		GameObject wheel = Engine.scene.FirstOrDefault (o => o.name.EndsWith ("Wheel(Clone)") && o.name.StartsWith (size) == right);
		if (wheel != null)
			Host.click (wheel);
		// Waiting even when no wheel was found lets new wheels fall before the next tap.
		run ("wait 0.25");
	}

	[Fact]
	public void FifteenWheelsOfTheAskedSizeWin ()
	{
		start<WheelClickerGame> ();
		relistens ("Sound: Tap the");
		string firstSize = last ("^(Big|Small) wheels");
		while (result < 0)
			tap (true);
		Assert.Equal (15, count ("Good click"));
		Assert.NotEqual (firstSize, last ("^(Big|Small) wheels"));
		Assert.Equal (1, result);
	}

	[Fact]
	public void ThreeWheelsOfTheOtherSizeLose ()
	{
		start<WheelClickerGame> ();
		while (result < 0)
			tap (false);
		Assert.Equal (3, count ("Bad click"));
		Assert.Equal (0, result);
	}
}
