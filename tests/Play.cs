// What the tests share: they play a game through the example's host, as a player does, and read
// what it prints. The engine stand-in holds one scene, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using EduUtils.Interface;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play
{
	readonly StringWriter output = new StringWriter ();

	protected Play ()
	{
		Console.SetOut (output);
	}

	protected static T start<T> (int seed = 1) where T : MainGameScript
	{
		return (T)Host.start (typeof(T).Name, seed);
	}

	protected static void run (params string[] commands)
	{
		foreach (string command in commands)
			Host.command (command);
	}

	protected static int result { get { return Host.game.result; } }

	/// <summary>
	/// The hearts the HUD still shows.
	/// </summary>
	protected static int lives (LifeHUD hud)
	{
		return Enumerable.Range (0, hud.transform.childCount).Count (i => hud.transform.GetChild (i).gameObject.activeSelf);
	}

	/// <summary>
	/// The first group of the last printed line that matches pattern.
	/// </summary>
	protected string last (string pattern)
	{
		return Regex.Matches (output.ToString (), pattern, RegexOptions.Multiline).Last ().Groups [1].Value;
	}

	protected int count (string text)
	{
		return Regex.Matches (output.ToString (), Regex.Escape (text)).Count;
	}

	/// <summary>
	/// Once the prompt has played, the relisten button plays it once more.
	/// </summary>
	protected void relistens (string prompt)
	{
		int before = count (prompt);
		run ("wait 2.5", "click Relisten");
		Xunit.Assert.Equal (before + 1, count (prompt));
	}
}
