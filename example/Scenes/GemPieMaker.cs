/*
 * Builds the pie-making scene and returns it unstarted. It sets the game's sounds, spoken prompts,
 * lives display, relisten button and effects, then fills seven parallel arrays of three. Index i
 * is one lane: a jam jar button, a pie button, plate i with its hidden pie, hidden jams and hidden
 * filled pie, spoon i, and a spot over the plate. Jam order is fixed by the jams array, so every
 * jam-indexed child list lines up with it.
 */
using System.Linq;
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Visual;

public static partial class Scenes
{
	/// <summary>
	/// Three pies, three jam jars (outline off), and for each pie a plate with its pie, its jams
	/// and its filled pie, and a spoon above it.
	/// </summary>
	public static MainGameScript GemPieMaker ()
	{
		GemPieMaker game = game<GemPieMaker> ();
		string[] jams = { "Strawberry", "Blueberry", "Apricot" };
		game.bgSound = clip ("Music");
		game.goodFxSound = clip ("Good");
		game.badFxSound = clip ("Bad");
		// Clips 0 to 2 ask for one to three pies and clips 3 to 5 name the jams, so jam j's clip
		// sits at index 3 + j.
		game.speechFX = new[] { clip ("Put 1 pie on a plate", 2), clip ("Put 2 pies on plates", 2), clip ("Put 3 pies on plates", 2) }
			.Concat (jams.Select (j => clip (j + " jam, please", 2))).ToArray ();
		game.lifeHUD = lives ();
		game.relistenButton = button ("Relisten", null, 9, 5);
		game.goodEffectPrefab = effect ("Sparkles").gameObject;
		game.badEffectPrefab = effect ("Smoke").gameObject;
		game.jars = new GameObject[3];
		game.leftPies = new GameObject[3];
		game.spoons = new ObjectSequence[3];
		game.platePies = new GameObject[3];
		game.plateJams = new MultiDimensionalSpriteArray[3];
		game.filledPies = new ObjectSequence[3];
		game.spoonToMovePositions = new Transform[3];
		for (int i = 0; i < 3; i++) {
			// Jars stand on the right at x 8, from y 2 down to y -2; pie buttons mirror them at x
			// -8.
			game.jars [i] = button (jams [i], null, 8, 2 - i * 2, 1.5f);
			game.jars [i].AddComponent<_2dxFX_Outline> ().enabled = false;
			game.leftPies [i] = button ("Pie" + i, null, -8, 2 - i * 2, 1.5f);
			// Plates sit along the bottom at x -4, 0 and 4 for i = 0, 1, 2.
			GameObject plate = sprite ("Plate" + i, null, i * 4 - 4, -3);
			game.platePies [i] = sprite ("Pie", plate, 0, 0.2f);
			game.platePies [i].SetActive (false);
			// plateJams[i].elements[j] is jam j on plate i, a two-step Drop then Spread sequence,
			// hidden until used.
			game.plateJams [i] = new MultiDimensionalSpriteArray { elements = new ObjectSequence[3] };
			for (int j = 0; j < 3; j++) {
				game.plateJams [i].elements [j] = sequence (jams [j] + " jam", plate, 0, 0.4f, "Drop", "Spread");
				game.plateJams [i].elements [j].gameObject.SetActive (false);
			}
			// The filled pie's children follow the jams order, so child j shows the pie with jam
			// j.
			game.filledPies [i] = sequence ("Filled pie", plate, 0, 0.2f, jams.Select (j => j + " pie").ToArray ());
			game.filledPies [i].gameObject.SetActive (false);
			// Spoon i shares plate i's x but sits at y 3, above the plates, with one child per jam
			// in the same order.
			game.spoons [i] = sequence ("Spoon" + i, null, i * 4 - 4, 3, jams.Select (j => j + " spoon").ToArray ());
			// Built with the plate as its parent argument, 1.5 up, as the point spoon i is sent
			// to.
			game.spoonToMovePositions [i] = node ("Over plate", plate, 0, 1.5f).transform;
		}
		return game;
	}
}
