using System.Linq;
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Visual;

public static partial class Scenes
{
	/// <summary>
	/// Two sets of four rows of three bricks of four colours, the second set parked above the
	/// screen, and the critter. Row 0 is where the critter starts. Each colour sprite has a colour
	/// effect, off.
	/// </summary>
	public static MainGameScript FindBrickByColor ()
	{
		FindBrickByColor game = game<FindBrickByColor> ();
		string[] colours = { "Red", "Blue", "Green", "Yellow" };
		game.bgSound = clip ("Music");
		game.goodFxSound = clip ("Good");
		game.badFxSound = clip ("Bad");
		game.speechFX = colours.Select (c => clip ("Cross on the " + c.ToLower () + " bricks", 2)).ToArray ();
		game.lifeHUD = lives ();
		game.relistenButton = button ("Relisten", null, 9, 5);
		game.goodEffectPrefab = effect ("Sparkles").gameObject;
		game.brickParents = new Transform[2];
		MultiDimensionalSpriteArray[][] sets = new MultiDimensionalSpriteArray[2][];
		for (int set = 0; set < 2; set++) {
			GameObject bricks = node ("Bricks" + set, null, 0, set * 10.8f);
			game.brickParents [set] = bricks.transform;
			sets [set] = new MultiDimensionalSpriteArray[4];
			for (int r = 0; r < 4; r++) {
				GameObject row = node ("Row" + r, bricks, 0, r * 2.5f - 4);
				sets [set] [r] = new MultiDimensionalSpriteArray { elements = new ObjectSequence[3] };
				for (int b = 0; b < 3; b++) {
					sets [set] [r].elements [b] = sequence ("Brick" + b, row, b * 3 - 3, 0, colours);
					foreach (GameObject colour in sets [set] [r].elements [b].children)
						colour.AddComponent<_2dxFX_Color> ().enabled = false;
					if (r > 0)
						sets [set] [r].elements [b].gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (2.5f, 1.5f);
				}
			}
		}
		game.bricks = sets [0];
		game.secondBricks = sets [1];
		GameObject critter = sprite ("Critter");
		game.critoTransform = critter.transform;
		game.critoAnimator = critter.AddComponent<Animator> ();
		return game;
	}
}
