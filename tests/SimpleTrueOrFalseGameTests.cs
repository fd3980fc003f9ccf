/*
 * Plays SimpleTrueOrFalseGame by tapping the True or False button from the truth of the last
 * logged statement. Ten right answers must win, and three questions with two wrong answers each
 * must lose with no lives left.
 */
using Xunit;

public class SimpleTrueOrFalseGameTests : Play
{
	string answer (bool right)
	{
		string truth = last ("^(True|False):");
		// A right answer taps the logged truth and a wrong one taps its opposite.
		return "click " + (right ? truth : truth == "True" ? "False" : "True");
	}

	[Fact]
	public void TenRightAnswersWin ()
	{
		start<SimpleTrueOrFalseGame> ();
		relistens ("Sound: " + last ("^(?:True|False): (.*)$"));
		while (result < 0)
			run ("wait 1.5", answer (true), "wait 1.2");
		Assert.Equal (10, count ("good click"));
		Assert.Equal (1, result);
	}

	[Fact]
	public void ThreeQuestionsAnsweredWrongLose ()
	{
		SimpleTrueOrFalseGame game = start<SimpleTrueOrFalseGame> ();
		for (int question = 0; question < 3; question++)
			run ("wait 1.5", answer (false), answer (false), answer (true), "wait 1.2");
		Assert.Equal (0, result);
		Assert.Equal (0, lives (game.lifeHUD));
	}
}
