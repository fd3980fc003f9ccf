// The start: does Unity's part for one game. It builds the game's objects as its scene would
// (Scenes.cs), starts it, and plays it on the commands read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using EduUtils.Interface;

public static class Host
{
	public static MainGameScript game;
	static List<GameObject> shown = new List<GameObject> ();
	static bool reported;

	public static int Main (string[] args)
	{
		if (args.Length == 0 || typeof(Scenes).GetMethod (args [0]) == null) {
			Console.WriteLine ("Usage: dotnet run --project example -- GAME [SEED], GAME one of: "
			                   + string.Join (", ", typeof(Scenes).GetMethods ().Where (m => m.IsStatic).Select (m => m.Name)));
			return 2;
		}
		Console.WriteLine ("Commands: show, click NAME, click N, tap, key KEY..., wait SECONDS");
		start (args [0], args.Length > 1 ? int.Parse (args [1]) : Environment.TickCount);
		string line;
		while (!reported && (line = Console.ReadLine ()) != null)
			command (line);
		return 0;
	}

	/// <summary>
	/// Builds the scene of the game name, seeds the random draws and starts it.
	/// </summary>
	public static MainGameScript start (string name, int seed)
	{
		Engine.reset ();
		UnityEngine.Random.InitState (seed);
		reported = false;
		game = (MainGameScript)typeof(Scenes).GetMethod (name).Invoke (null, null);
		Engine.start ();
		return game;
	}

	/// <summary>
	/// Runs one command: show, click NAME, click N, tap, key KEY..., wait SECONDS.
	/// </summary>
	public static void command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Trim ().Substring (words.Length > 0 ? words [0].Length : 0).Trim ();
		float seconds;
		if (words.Length == 0)
			return;
		else if (words [0] == "show")
			show ();
		else if (words [0] == "click")
			click (rest);
		else if (words [0] == "tap")
			frame (true);
		else if (words [0] == "key" && words.Skip (1).All (k => Enum.IsDefined (typeof(KeyCode), k)))
			frame (false, words.Skip (1).Select (k => Enum.Parse<KeyCode> (k)).ToArray ());
		else if (words [0] == "wait" && float.TryParse (rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			for (int i = 0; i < Math.Round (seconds * 60) && !reported; i++)
				frame (false);
		else
			Console.WriteLine ("Unknown command: " + line.Trim ());
	}

	static void frame (bool mouseButton, params KeyCode[] keys)
	{
		Engine.frame (mouseButton, keys);
		if (game.result >= 0 && !reported)
			Console.WriteLine (game.result == 1 ? "Game over: won" : "Game over: lost");
		reported = game.result >= 0;
	}

	static void click (string name)
	{
		int n;
		GameObject target = int.TryParse (name, out n) && n >= 1 && n <= shown.Count ? shown [n - 1]
			: Engine.scene.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		if (target == null || !Engine.scene.Contains (target))
			Console.WriteLine ("Nothing named " + name + " is there");
		else
			click (target);
	}

	/// <summary>
	/// Taps target, as a player does, then runs a frame.
	/// </summary>
	public static void click (GameObject target)
	{
		if (!Engine.tap (target))
			Console.WriteLine (target.name + " takes no taps");
		frame (false);
	}

	/// <summary>
	/// Lists what the camera (x -10..10, y -6..6) sees: each active object with an enabled sprite
	/// or collider, by its path, with its position; those that take taps are marked.
	/// </summary>
	static void show ()
	{
		shown.Clear ();
		foreach (GameObject go in Engine.scene) {
			Vector3 p = go.transform.position;
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer> ();
			Collider2D collider = go.GetComponent<Collider2D> ();
			_2dxFX_Outline outline = go.GetComponent<_2dxFX_Outline> ();
			_2dxFX_Color tint = go.GetComponent<_2dxFX_Color> ();
			bool taps = collider != null && collider.enabled;
			if (!go.activeInHierarchy || Math.Abs (p.x) > 10 || Math.Abs (p.y) > 6 || !taps && (sprite == null || !sprite.enabled))
				continue;
			shown.Add (go);
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
				path = t.name + "/" + path;
			Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "{0} {1} ({2:0.##}, {3:0.##}){4}{5}{6}{7}", shown.Count, path, p.x, p.y,
				taps ? " tap" : "", sprite != null && sprite.color.a < 1 ? " faded" : "", outline != null && outline.enabled ? " outlined" : "",
				tint != null && tint.enabled ? " tinted" : ""));
		}
	}
}
