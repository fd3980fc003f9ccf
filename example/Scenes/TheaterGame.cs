/*
 * Builds the theater scene: three kids in a row, each a tappable node with a body that switches
 * between a standing and a sitting pose. Each pose carries its own head, shirt, number and dots
 * sequences, so every per-pose array on KidBody is indexed 0 for standing and 1 for sitting. Every
 * face holds both a sad and a happy sprite.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Visual;

public static partial class Scenes
{
	/// <summary>
	/// Three seated kids, each with a standing and a sitting pose; each pose has three faces (sad
	/// and happy), three shirts, the shirt numbers 0..2 and as many dots.
	/// </summary>
	public static MainGameScript TheaterGame ()
	{
		TheaterGame game = game<TheaterGame> ();
		game.bgSound = clip ("Music");
		game.goodFxSound = clip ("Good");
		game.badFxSound = clip ("Bad");
		// Prompt 0 counts up and prompt 1 counts down.
		game.speechFX = new[] { clip ("Count up: 0, 1, 2", 2), clip ("Count down: 2, 1, 0", 2) };
		game.lifeHUD = lives ();
		game.relistenButton = button ("Relisten", null, 9, 5);
		game.goodEffectPrefab = effect ("Confetti");
		game.kids = new KidBody[3];
		for (int k = 0; k < 3; k++) {
			GameObject kid = node ("Kid" + k, null, k * 4 - 4, -1);
			// A 3 by 5 box collider lets a tap anywhere on the kid reach the kid's node.
			kid.AddComponent<BoxCollider2D> ().size = new Vector2 (3, 5);
			KidBody body = game.kids [k] = kid.AddComponent<KidBody> ();
			// body.children[0] is Standing and children[1] is Sitting, which is the pose index
			// used below.
			body.body = sequence ("Body", kid, 0, 0, "Standing", "Sitting");
			body.head = new ObjectSequence[2];
			body.bodyAppierences = new ObjectSequence[2];
			body.number = new ObjectSequence[2];
			body.dots = new ObjectSequence[2];
			// heads[pose][face]: one KidHead per face child, per pose.
			KidHead[][] heads = { new KidHead[3], new KidHead[3] };
			for (int pose = 0; pose < 2; pose++) {
				GameObject poseObject = body.body.children [pose];
				body.head [pose] = sequence ("Head", poseObject, 0, 2, "Face0", "Face1", "Face2");
				body.bodyAppierences [pose] = sequence ("Shirt", poseObject, 0, 0, "Red shirt", "Blue shirt", "Green shirt");
				body.number [pose] = sequence ("Number", poseObject, 0, 0, "0", "1", "2");
				body.dots [pose] = sequence ("Dots", poseObject, 0, -1, "No dots", "1 dot", "2 dots");
				for (int i = 0; i < 3; i++) {
					GameObject face = body.head [pose].children [i];
					heads [pose] [i] = face.AddComponent<KidHead> ();
					heads [pose] [i].sadHead = sprite ("Sad", face).GetComponent<SpriteRenderer> ();
					heads [pose] [i].happyHead = sprite ("Happy", face).GetComponent<SpriteRenderer> ();
				}
			}
			// Standing faces become the up set and sitting faces the down set.
			body.headStateUp = heads [0];
			body.headStateDown = heads [1];
		}
		return game;
	}
}
