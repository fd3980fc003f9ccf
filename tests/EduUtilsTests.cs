/*
 * Tests EduUtils pieces directly on a freshly reset and started engine. It checks Randomizer
 * draws, SemiRandom draws, TimeCalculator, ObjectSequence, LifeHUD, tap dispatch,
 * ParticleSystemCleaner and AudibleSound. Timing tests step whole frames; the sound test shows one
 * frame is 1/60 second, since a 1 second clip plays through 59 frames and stops on the 60th.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using Xunit;

public class EduUtilsTests : Play
{
	public EduUtilsTests ()
	{
		// Each test gets a new engine, so objects from earlier tests are gone.
		Engine.reset ();
		Engine.start ();
	}

	/// <summary>
	/// Makes an ObjectSequence with the given number of plain children parented under it.
	/// </summary>
	static ObjectSequence sequence (int children)
	{
		ObjectSequence s = new GameObject ("Sequence").AddComponent<ObjectSequence> ();
		for (int i = 0; i < children; i++)
			new GameObject ("Child" + i).transform.parent = s.transform;
		return s;
	}

	[Fact]
	public void RandomizerDrawsMinToMaxWithoutRepeatsUntilReset ()
	{
		Randomizer r = new Randomizer (1, 3, false);
		// With false, the three draws give 1, 2 and 3 once each and then none are left;
		// getRandom(true) draws again and leaves numbers.
		Assert.Equal (new[] { 1, 2, 3 }, new[] { r.getRandom (), r.getRandom (), r.getRandom () }.OrderBy (n => n));
		Assert.False (r.randomRule.hasNumbersLeft ());
		Assert.InRange (r.getRandom (true), 1, 3);
		Assert.True (r.randomRule.hasNumbersLeft ());

		// Built from an array of 2, it draws indices 0 and 1, and after both it refills by itself,
		// so draws 3 and 4 are again 0 and 1.
		Randomizer auto = new Randomizer (new GameObject[2]);
		List<int> drawn = Enumerable.Range (0, 4).Select (i => auto.getRandom ()).ToList ();
		Assert.Equal (new[] { 0, 1 }, drawn.Take (2).OrderBy (n => n));
		Assert.Equal (new[] { 0, 1 }, drawn.Skip (2).OrderBy (n => n));
	}

	[Fact]
	public void SemiRandomNeverRunsOutNorRepeatsAtOnce ()
	{
		Randomizer r = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom> (new Transform[3]);
		// Over 300 draws it never runs dry, uses all of 0 to 2 and never repeats the previous
		// draw.
		int[] drawn = Enumerable.Range (0, 300).Select (i => r.getRandom ()).ToArray ();
		Assert.True (r.randomRule.hasNumbersLeft ());
		Assert.Equal (new[] { 0, 1, 2 }, drawn.Distinct ().OrderBy (n => n));
		Assert.All (Enumerable.Range (1, 299), i => Assert.NotEqual (drawn [i - 1], drawn [i]));
	}

	[Fact]
	public void TimeCalculatorKeepsItsSpeed ()
	{
		// The points are 5 apart (3 across, 4 up), and with arguments 5 and 2 the time is 2, to
		// four decimals.
		Assert.Equal (2f, new TimeCalculator (5, 2).calcTime (new Vector3 (1, 1), new Vector3 (4, 5)), 4);
	}

	[Fact]
	public void ObjectSequenceShowsExactlyOneChild ()
	{
		ObjectSequence s = sequence (3);
		s.CurrentChildIndex = 2;
		Assert.Equal (new[] { false, false, true }, s.children.Select (c => c.activeSelf));
		s.setCurrentChildIndex (0);
		Assert.Equal (new[] { true, false, false }, s.children.Select (c => c.activeSelf));
		Assert.Same (s.children [0], s.CurrentChild);
	}

	[Fact]
	public void LifeHUDCountsDownToZero ()
	{
		// The HUD's sequence has three children; each call returns the lives left, and at 0 every
		// child is hidden.
		LifeHUD hud = sequence (3).gameObject.AddComponent<LifeHUD> ();
		Assert.Equal (new[] { 2, 1, 0 }, new[] { hud.decreaseLifes (), hud.decreaseLifes (), hud.decreaseLifes () });
		Assert.DoesNotContain (hud.GetComponent<ObjectSequence> ().children, c => c.activeSelf);
	}

	[Fact]
	public void TapsReachTheirHandlers ()
	{
		ObjectSequence s = sequence (1);
		s.gameObject.AddComponent<BoxCollider2D> ();
		List<string> heard = new List<string> ();
		s.gameObject.AddComponent<MouseEventSystem> ().MouseEvent += (target, type) => heard.Add (target.name + " " + type);
		s.gameObject.AddComponent<SequenceMouseEvent> ().MouseEvent += (target, type) => heard.Add ((target == s) + " " + (type == MouseEventType.onMouseDown));
		Assert.True (Engine.tap (s.gameObject));
		// One tap sends MouseDown, then the sequence's down event, then MOUSE_UP, then the
		// sequence's non-down event, in that order.
		Assert.Equal (new[] { "Sequence MouseDown", "True True", "Sequence MOUSE_UP", "True False" }, heard);
		s.GetComponent<BoxCollider2D> ().enabled = false;
		// With the collider disabled, the tap reaches nothing and returns false.
		Assert.False (Engine.tap (s.gameObject));
	}

	[Fact]
	public void ParticleSystemCleanerReportsAndGoes ()
	{
		GameObject prefab = new GameObject ("Effect");
		prefab.AddComponent<ParticleSystem> ().duration = 0.5f;
		// Only the copy made by Instantiate is awake on the running engine and tracked by the
		// test.
		ParticleSystemCleaner cleaner = Object.Instantiate (prefab.AddComponent<ParticleSystemCleaner> ());
		int done = 0;
		cleaner.ParticleSystemDone += target => done++;
		// A 0.5 second system at 1/60 second per frame ends near frame 30, so nothing is reported
		// after 29 frames and it is reported and gone by frame 31.
		for (int i = 0; i < 29; i++)
			Engine.frame ();
		Assert.Equal (0, done);
		Engine.frame ();
		Engine.frame ();
		Assert.Equal (1, done);
		Assert.DoesNotContain (cleaner.gameObject, Engine.scene);
	}

	[Fact]
	public void AudibleSoundPlaysForItsClipsLength ()
	{
		SoundManager.reset ();
		SoundManager sounds = SoundManager.getInstance ();
		AudibleSound sound = sounds.Play (sounds.addSound (new AudioClip { name = "Hello", length = 1 }, "VOICE"));
		Assert.Equal (1, sound.Length);
		for (int i = 0; i < 59; i++)
			Engine.frame ();
		Assert.True (sound.isPlaying);
		Engine.frame ();
		Assert.False (sound.isPlaying);
		sound.Play ();
		Assert.True (sound.isPlaying);
		// Playing again logs the clip a second time.
		Assert.Equal (2, count ("Sound: Hello"));
	}
}
