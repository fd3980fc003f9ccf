using UnityEngine;
using EduUtils.Interface;
using EduUtils.Visual;

public static partial class Scenes
{
	/// <summary>
	/// Four houses of four looks (each look with its finished overlay and outline), four paint
	/// spots a house, and a gun that points up, left or right, each way with two water frames.
	/// </summary>
	public static MainGameScript HousePaintShooter ()
	{
		HousePaintShooter game = game<HousePaintShooter> ();
		game.bgSound = clip ("Music");
		game.goodFxSound = clip ("Good");
		game.shootFxSound = clip ("Splash");
		game.badFxSound = clip ("Bad");
		game.lifeHUD = lives ();
		game.goodEffectPrefab = effect ("Sparkles");
		game.houses = new GameObject[4];
		game.houseSequences = new ObjectSequence[4];
		game.paintPositions = new MultiDimensionalGameObjectArray[4];
		for (int h = 0; h < 4; h++) {
			// House 0 is on the left, houses 1 and 2 face the gun, house 3 is on the right.
			ObjectSequence house = sequence ("House" + h, null, h * 5 - 7.5f, 2, "Red house", "Blue house", "Green house", "Yellow house");
			house.gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (3, 3);
			foreach (GameObject look in house.children) {
				sprite ("Finished", look).SetActive (false);
				sprite ("Outline", look).SetActive (false);
			}
			game.houses [h] = house.gameObject;
			game.houseSequences [h] = house;
			game.paintPositions [h] = new MultiDimensionalGameObjectArray { elements = new GameObject[4] };
			GameObject spots = node ("Spots", null, h * 5 - 7.5f, 2);
			for (int s = 0; s < 4; s++)
				game.paintPositions [h].elements [s] = node ("Spot" + s, spots, s % 2 - 0.5f, s / 2 - 0.5f);
		}
		game.gun = sequence ("Gun", null, 0, -4, "Gun up", "Gun left", "Gun right");
		game.gunWaters = new ObjectSequence[3];
		game.bulletStartPositions = new Transform[3];
		for (int d = 0; d < 3; d++) {
			game.gunWaters [d] = sequence ("Water", game.gun.children [d], 0, 0.5f, "Water0", "Water1");
			game.bulletStartPositions [d] = node ("Muzzle", game.gun.children [d], 0, 1).transform;
		}
		game.bulletPrefab = prefab (sprite ("Bullet"));
		game.paintPrefab = prefab (sequence ("Paint", null, 0, 0, "Red paint", "Blue paint", "Green paint", "Yellow paint").gameObject);
		return game;
	}
}
