/*
 * Builds the wheel game: sounds, two prompts, lives, a sparkle effect, big and small wheel prefabs
 * and three spawn points above the screen. Each wheel is a three-colour sequence with a collider
 * the size of its argument.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Visual;

public static partial class Scenes
{
	/// <summary>
	/// Big and small wheel prefabs of three looks, and three spawn points above the screen.
	/// </summary>
	public static MainGameScript WheelClickerGame ()
	{
		WheelClickerGame game = game<WheelClickerGame> ();
		game.bgSound = clip ("Music");
		game.goodFxSound = clip ("Good");
		game.badFxSound = clip ("Bad");
		game.speechFX = new[] { clip ("Tap the big wheels", 2), clip ("Tap the small wheels", 2) };
		game.relistenButton = button ("Relisten", null, 9, 5);
		game.lifeHUD = lives ();
		game.goodEffectPrefab = effect ("Sparkles").gameObject;
		// The big wheel's collider is 2 by 2 and the small one's 1 by 1.
		game.bigWheelPrefab = wheel ("BigWheel", 2);
		game.smallWheelPrefab = wheel ("SmallWheel", 1);
		// Spawn points at x -5, 0 and 5, all at y 6.
		game.spawnPoints = new[] { node ("Spawn", null, -5, 6).transform, node ("Spawn", null, 0, 6).transform, node ("Spawn", null, 5, 6).transform };
		return game;
	}

	static ObjectSequence wheel (string name, float size)
	{
		ObjectSequence wheel = sequence (name, null, 0, 0, "Red", "Blue", "Green");
		wheel.gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (size, size);
		prefab (wheel.gameObject);
		return wheel;
	}
}
