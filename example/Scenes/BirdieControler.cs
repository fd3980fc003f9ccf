using UnityEngine;
using DG.Tweening;
using EduUtils.Interface;

public static partial class Scenes
{
	/// <summary>
	/// The bird (a body with drag, so that a tap every half second holds it up), a moving sky, and
	/// the map with four rocks, which scrolls to its end in twelve seconds.
	/// </summary>
	public static MainGameScript BirdieControler ()
	{
		GameObject sky = sprite ("Sky");
		DOTweenAnimation skyMove = sky.AddComponent<DOTweenAnimation> ();
		skyMove.endValueV3 = new Vector3 (-2, 0);
		skyMove.duration = 10;
		GameObject bird = sprite ("Bird", null, -4, 0);
		bird.AddComponent<Rigidbody2D> ().drag = 2;
		bird.AddComponent<BoxCollider2D> ().size = new Vector2 (0.8f, 0.6f);
		BirdieControler game = bird.AddComponent<BirdieControler> ();
		game.bgSound = clip ("Music");
		game.goodFxSound = clip ("Flap");
		game.badFxSound = clip ("Bad");
		game.explosionFxSound = clip ("Boom");
		game.lifeHUD = lives ();
		game.goodEffectPrefab = effect ("Sparkles").gameObject;
		game.explosionEffectPrefab = effect ("Explosion").gameObject;
		game.bgMoveAnim = skyMove;
		game.forceToAdd = 304;
		GameObject map = node ("Map", null, -62, 0);
		map.AddComponent<MapMover> ().bird = game;
		float[] rocks = { 70, 4.5f, 95, -5, 110, 4.5f, 125, -5 };
		for (int i = 0; i < rocks.Length; i += 2)
			button ("Rock", map, rocks [i], rocks [i + 1], 2);
		return game;
	}
}
