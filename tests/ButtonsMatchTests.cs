/*
 * Plays ButtonsMatch by tapping pairs of buttons that show the same child index, or pairs that
 * differ. Equal pairs must collect ten final bubbles and win. Unequal pairs must give three bad
 * sounds and a loss, and a game left alone must still be running at 29 seconds and lost by 31.
 */
using System.Linq;
using EduUtils.Visual;
using Xunit;

public class ButtonsMatchTests : Play
{
	/// <summary>
	/// Only buttons whose sequence shows child 0 or 1 are treated as tappable.
	/// </summary>
	static ObjectSequence[] pickable (ButtonsMatch game)
	{
		return game.buttons.Select (b => b.GetComponent<ObjectSequence> ()).Where (s => s.CurrentChildIndex < 2).ToArray ();
	}

	[Fact]
	public void MergingEqualButtonsCollectsTenAndWins ()
	{
		ButtonsMatch game = start<ButtonsMatch> ();
		while (result < 0) {
			// Takes the first index shown by at least two tappable buttons; when there is none, a
			// second passes and the search repeats.
			var pair = pickable (game).GroupBy (s => s.CurrentChildIndex).FirstOrDefault (g => g.Count () >= 2);
			if (pair == null) {
				run ("wait 1");
				continue;
			}
			Host.click (pair.First ().gameObject);
			Host.click (pair.Last ().gameObject);
			run ("wait 2");
		}
		Assert.Equal (1, result);
		Assert.Equal (10, count ("Found a final bubble!"));
	}

	[Fact]
	public void UnequalPairsOrAFullScreenLose ()
	{
		ButtonsMatch game = start<ButtonsMatch> ();
		run ("wait 4");
		ObjectSequence first = game.buttons [0].GetComponent<ObjectSequence> ();
		Host.click (first.gameObject);
		// One tap puts an outline on the shown child and a second tap on the same button leaves
		// none.
		Assert.NotNull (first.CurrentChild.GetComponent<_2dxFX_Outline> ());
		Host.click (first.gameObject);
		Assert.Null (first.CurrentChild.GetComponent<_2dxFX_Outline> ());
		while (result < 0) {
			ObjectSequence[] buttons = pickable (game);
			// When every tappable button matches buttons[0], no pair is tapped and only time
			// passes.
			ObjectSequence other = buttons.FirstOrDefault (s => s.CurrentChildIndex != buttons [0].CurrentChildIndex);
			if (other != null) {
				Host.click (buttons [0].gameObject);
				Host.click (other.gameObject);
			}
			run ("wait 3");
		}
		Assert.Equal (3, count ("Sound: Bad"));
		Assert.Equal (0, result);

		start<ButtonsMatch> ();
		run ("key LeftAlt H", "wait 29");
		Assert.Equal (-1, result);
		run ("wait 2");
		Assert.Equal (0, result);
	}
}
