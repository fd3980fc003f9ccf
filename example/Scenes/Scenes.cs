// The scenes: each public method builds one game's objects as its Unity scene would, with
// placeholder sprites (named objects) and silent clips, and returns the game.
using UnityEngine;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Visual;

public static partial class Scenes
{
	static GameObject node (string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y);
		return go;
	}

	static GameObject sprite (string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = node (name, parent, x, y);
		go.AddComponent<SpriteRenderer> ();
		return go;
	}

	/// <summary>
	/// A sprite that takes taps, size wide and high.
	/// </summary>
	static GameObject button (string name, GameObject parent = null, float x = 0, float y = 0, float size = 1)
	{
		GameObject go = sprite (name, parent, x, y);
		go.AddComponent<BoxCollider2D> ().size = new Vector2 (size, size);
		return go;
	}

	/// <summary>
	/// An ObjectSequence with a sprite child for each name.
	/// </summary>
	static ObjectSequence sequence (string name, GameObject parent, float x, float y, params string[] children)
	{
		ObjectSequence s = node (name, parent, x, y).AddComponent<ObjectSequence> ();
		foreach (string child in children)
			sprite (child, s.gameObject);
		return s;
	}

	static AudioClip clip (string name, float length = 0.5f)
	{
		return new AudioClip { name = name, length = length };
	}

	static GameObject prefab (GameObject go)
	{
		Engine.prefab (go);
		return go;
	}

	/// <summary>
	/// A particle effect prefab that lasts a second and then removes itself.
	/// </summary>
	static ParticleSystemCleaner effect (string name)
	{
		GameObject go = prefab (sprite (name));
		go.AddComponent<ParticleSystem> ();
		return go.AddComponent<ParticleSystemCleaner> ();
	}

	static LifeHUD lives ()
	{
		GameObject hud = node ("Lives", null, -9, 5);
		for (int i = 0; i < 3; i++)
			sprite ("Heart", hud, i * 0.6f);
		return hud.AddComponent<LifeHUD> ();
	}

	static T game<T> () where T : MainGameScript, new()
	{
		return node (typeof(T).Name).AddComponent<T> ();
	}
}
