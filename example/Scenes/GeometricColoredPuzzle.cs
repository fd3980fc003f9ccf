using System.Linq;
using UnityEngine;
using EduUtils.Interface;

public static partial class Scenes
{
	/// <summary>
	/// Brick prefabs in three styles, each with four shapes and a collider that is off, and four
	/// places on the left for the bricks to pick.
	/// </summary>
	public static MainGameScript GeometricColoredPuzzle ()
	{
		GeometricColoredPuzzle game = game<GeometricColoredPuzzle> ();
		game.bgSound = clip ("Music");
		game.goodFxSound = clip ("Good");
		game.badFxSound = clip ("Bad");
		game.lifeHUD = lives ();
		game.goodEffectPrefab = effect ("Sparkles");
		game.brickPrefabs = new[] { "Wood", "Stone", "Glass" }.Select (style => {
			GameObject brick = sequence (style + "Brick", null, 0, 0, "Square", "Circle", "Triangle", "Star").gameObject;
			brick.AddComponent<BoxCollider2D> ().enabled = false;
			return prefab (brick);
		}).ToArray ();
		game.leftBrickPositions = Enumerable.Range (0, 4).Select (i => node ("Place" + i, null, -8, 3 - i * 2).transform).ToArray ();
		return game;
	}
}
