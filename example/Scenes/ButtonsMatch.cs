using UnityEngine;
using EduUtils.Interface;

public static partial class Scenes
{
	/// <summary>
	/// The button prefab: a sequence of the three bubble sprites, the last one collected.
	/// </summary>
	public static MainGameScript ButtonsMatch ()
	{
		ButtonsMatch game = game<ButtonsMatch> ();
		game.bg = clip ("Music");
		game.goodFX = clip ("Good");
		game.badFX = clip ("Bad");
		game.clickFX = clip ("Click");
		game.lifeHUD = lives ();
		GameObject button = sequence ("Button", null, 0, 0, "Small bubble", "Big bubble", "Final bubble").gameObject;
		button.AddComponent<ButtonObject> ();
		button.AddComponent<BoxCollider2D> ();
		game.buttonPrefab = prefab (button);
		game.ZappPrefab = effect ("Zapp").gameObject;
		game.goodeffectPrefab = effect ("Sparkles");
		return game;
	}
}
