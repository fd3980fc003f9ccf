/*
 * Builds the true-or-false game: the ten questions as children of one sequence, a two-second
 * spoken clip for each in the same order, three lives, and tappable Relisten, True and False
 * buttons.
 */
using System.Linq;
using EduUtils.Interface;

public static partial class Scenes
{
	/// <summary>
	/// Ten questions, each a sprite named for its answer and a spoken clip, and the True and False
	/// buttons.
	/// </summary>
	public static MainGameScript SimpleTrueOrFalseGame ()
	{
		SimpleTrueOrFalseGame game = game<SimpleTrueOrFalseGame> ();
		game.bgSound = clip ("Music");
		game.goodFxSound = clip ("Good");
		game.badFxSound = clip ("Bad");
		string[] questions = { "True: grass is green", "False: fish can fly", "True: ice is cold", "False: the sun is blue",
			"True: birds have wings", "False: cats bark", "True: snow is white", "False: a week has three days",
			"True: fire is hot", "False: dogs have six legs" };
		// The clip drops the answer word, so "True: grass is green" (first space at 5) becomes
		// "grass is green: true or false?".
		game.speechFX = questions.Select (q => clip (q.Substring (q.IndexOf (' ') + 1) + ": true or false?", 2)).ToArray ();
		game.questionSprite = sequence ("Question", null, 0, 2, questions);
		game.lifeHUD = lives ();
		game.relistenButton = button ("Relisten", null, 9, 5);
		game.trueButton = button ("True", null, -3, -3, 2);
		game.falseButton = button ("False", null, 3, -3, 2);
		game.goodEffectPrefab = effect ("Stars");
		return game;
	}
}
