using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;

/// <summary>
/// A house blinks; clicking it shoots paint at it. A house is done after three hits and the game
/// ends once every house is done.
/// </summary>
public class HousePaintShooter : MainGameScript
{
	public AudioClip bgSound;
	public AudioClip goodFxSound;
	public AudioClip shootFxSound;
	public AudioClip badFxSound;

	/// <summary>
	/// THe HUD life game.
	/// </summary>
	public LifeHUD lifeHUD;
	/// <summary>
	/// The good end/restart particle effect.
	/// </summary>
	public ParticleSystemCleaner goodEffectPrefab;
	/// <summary>
	/// The houses.
	/// </summary>
	public GameObject[] houses;
	/// <summary>
	/// The houses sequences.
	/// </summary>
	public ObjectSequence[] houseSequences;
	/// <summary>
	/// The gun go paint houses.
	/// </summary>
	public ObjectSequence gun;
	public ObjectSequence[] gunWaters;
	/// <summary>
	/// The bullet start positions.
	/// </summary>
	public Transform[] bulletStartPositions;
	/// <summary>
	/// The bullet prefab.
	/// </summary>
	public GameObject bulletPrefab;
	/// <summary>
	/// The paint prefab.
	/// </summary>
	public GameObject paintPrefab;
	/// <summary>
	/// The paint positions.
	/// </summary>
	public MultiDimensionalGameObjectArray[] paintPositions;
	/// <summary>
	/// Allows or not to click.
	/// </summary>
	public bool canClick;
	/// <summary>
	/// The time calculator for bullets.
	/// </summary>
	readonly TimeCalculator timeCalc = new TimeCalculator (1f, .1f);
	/// <summary>
	/// The house rand.
	/// </summary>
	Randomizer rndHouse;
	/// <summary>
	/// The house to shoot rand.
	/// </summary>
	Randomizer rndHouseToShoot;
	/// <summary>
	/// The paint rand.
	/// </summary>
	Randomizer[] rndPaint;
	/// <summary>
	/// The paint position rand.
	/// </summary>
	Randomizer[] rndPaintPosition;
	/// <summary>
	/// The already clicked.
	/// </summary>
	List<GameObject> alreadyClicked;
	/// <summary>
	/// The house index to shoot.
	/// </summary>
	int houseToShoot;
	/// <summary>
	/// The gun direction.
	/// </summary>
	int gunDirection;
	/// <summary>
	/// The paints in the houses.
	/// </summary>
	List <GameObject>[] paints;
	/// <summary>
	/// The index of the water.
	/// </summary>
	int waterIndex;
	/// <summary>
	/// The blink coroutine.
	/// </summary>
	Coroutine blinkCoroutine;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip shootFXClip;
	private SoundClip badFXClip;
	private SoundClip bgClip;

	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();

		bgClip = sManager.addSound (bgSound, "BACKGROUND");
		bgClip.RelativeVolume = 0.126f;

		goodFXClip = sManager.addSound (goodFxSound, "SFX");
		shootFXClip = sManager.addSound (shootFxSound, "SFX");
		badFXClip = sManager.addSound (badFxSound, "SFX");

		sManager.Play (bgClip).loop = true;

		//register Mouse clicks
		foreach (GameObject temp in houses) {
			temp.GetOrAddComponent<MouseEventSystem> ().MouseEvent += HouseClicked;
		}

		// All house sequences are assumed to have as many frames as the first one, and all houses
		// as many paint spots as the first.
		rndHouse = new Randomizer (1, houseSequences [0].children.Length);
		rndHouseToShoot = new Randomizer (1, houses.Length);
		rndPaintPosition = new Randomizer[houses.Length];
		for (int i = 0; i < rndPaintPosition.Length; i++) {
			rndPaintPosition [i] = new Randomizer (1, paintPositions [0].elements.Length);
		}

		rndPaint = new Randomizer[houses.Length];
		for (int i = 0; i < rndPaint.Length; i++) {
			// Three paint marks per house; when this randomizer runs out, the house counts as
			// finished.
			rndPaint [i] = new Randomizer (1, 4);
		}
		paints = new List<GameObject>[houses.Length];
		for (int i = 0; i < paints.Length; i++) {
			paints [i] = new List<GameObject> ();
		}

		//set random house frame
		foreach (ObjectSequence temp in houseSequences) {
			// Child 0 of a frame is the finished overlay; frames that already show it keep the
			// look they have.
			if (!temp.CurrentChild.transform.GetChild(0).gameObject.activeSelf) {
				if (!rndHouse.randomRule.hasNumbersLeft ())
					rndHouse.randomRule.Reset ();
				temp.setCurrentChildIndex (rndHouse.getRandom () - 1);
			}
		}
		putQ ();
	}
	
	/// <summary>
	/// When a house is clicked
	/// </summary>
	/// <param name="target">Target.</param>
	private void HouseClicked (GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MouseDown) {
			if (canClick && !alreadyClicked.Contains (target)) {
				int index = System.Array.IndexOf (houses, target);
				// Clicks stay locked until the bullet lands, so only one shot is in flight at a
				// time.
				if (index == houseToShoot) {
					//click good
					canClick = false;
					Debug.Log ("GOOD CLICK");
					sManager.Play (shootFXClip);

					//set the neccesary gun sequences
					if (((int)gun.CurrentChildIndex) != gunDirection)
						gun.setCurrentChildIndex (gunDirection);
					waterIndex++;
					// The water frames of the chosen gun direction are shown in turn, going back
					// to 0 after the last one.
					if (waterIndex >= gunWaters [gunDirection].children.Length)
						waterIndex = 0;
					gunWaters [gunDirection].setCurrentChildIndex (waterIndex);

					GameObject bullet = Object.Instantiate (bulletPrefab, bulletStartPositions [gunDirection].position, Quaternion.identity);
					// rndPaintPosition is taken per house, so each spot on a house is hit at most
					// once until that randomizer is reset.
					Vector3 bulletPos = paintPositions [houseToShoot].elements [rndPaintPosition [index].getRandom () - 1].transform.position;
					float tempCalcAux = timeCalc.calcTime (bullet.transform.position, bulletPos);
					bullet.transform.DOMove (bulletPos, tempCalcAux).SetEase (Ease.Linear).OnComplete (() => {
						BulletHitHouse (bullet, bulletPos);
					});
				} else {
					//Click a bad house!
					Debug.Log ("BAD CLICK");
					sManager.Play (badFXClip);
					alreadyClicked.Add (target);
					if (lifeHUD.decreaseLifes () == 0) {
						Debug.Log ("END GAME BAD");
						canClick = false;
						die (0);
						return;
					}
				}
			}
		}
	}
	/// <summary>
	/// Some wat happens when a bullet hits a house.
	/// </summary>
	/// <param name="bullet">Bullet.</param>
	/// <param name="bulletPos">Bullet position.</param>
	private void BulletHitHouse (GameObject bullet, Vector3 bulletPos)
	{
		Object.Destroy (bullet);
		GameObject temp = Object.Instantiate (paintPrefab, bulletPos, Quaternion.identity);
		temp.GetComponent<ObjectSequence> ().setCurrentChildIndex (rndPaint [houseToShoot].getRandom () - 1);
		paints [houseToShoot].Add (temp);
		//Check if is the last hit to do
		if (!rndPaint [houseToShoot].randomRule.hasNumbersLeft ()) {
			StopBlinkCoroutine ();
			//delete the paints on the house
			foreach (GameObject _temp in paints[houseToShoot]) {
				Destroy (_temp);
			}
			houseSequences [houseToShoot].CurrentChild.transform.GetChild (0).gameObject.SetActive (true);
			sManager.Play (goodFXClip);
			ParticleSystemCleaner cleaner = Object.Instantiate (goodEffectPrefab, houseSequences [houseToShoot].transform.position, Quaternion.identity);
			cleaner.ParticleSystemDone += GoodEffectDone;
		} else {
			putQ ();
		}
	}

	/// <summary>
	/// Callback of good animation.
	/// </summary>
	/// <param name="target">Target.</param>
	private void GoodEffectDone (ParticleSystemEvent target)
	{
		bool allGood = true;
		// Every house has to have used all its paint numbers before the win.
		for (int i = 0; i < rndPaint.Length; i++) {
			if (rndPaint [i].randomRule.hasNumbersLeft ()) {
				allGood = false;
				break;
			}
		}
		if (allGood) {
			Debug.Log ("END GAME GOOD");
			die (1);
		} else {
			putQ ();
		}
	}

	/// <summary>
	/// Makes the quetion.
	/// </summary>
	private void putQ ()
	{
		StopBlinkCoroutine ();

		alreadyClicked = new List<GameObject> ();
		// The houses to shoot cycle without a repeat until all have come up; a house that is
		// already done can still be picked again.
		if (!rndHouseToShoot.randomRule.hasNumbersLeft ())
			rndHouseToShoot.randomRule.Reset ();
		houseToShoot = rndHouseToShoot.getRandom () - 1;
		Debug.Log ("House to shoot: " + houseToShoot);
		// The gun direction follows the house slot, with houses 1 and 2 sharing direction 0, so
		// the order in the houses array must match the gun sprites.
		if (houseToShoot == 1 || houseToShoot == 2)
			gunDirection = 0;
		else if (houseToShoot == 0)
			gunDirection = 1;
		else
			gunDirection = 2;
		canClick = true;
		blinkCoroutine = StartCoroutine (BlinkHouse ());
	}

	private IEnumerator BlinkHouse ()
	{
		GameObject houseOutline = houseSequences [houseToShoot].CurrentChild.transform.GetChild (1).gameObject;
		// Ten toggles, an even number, leave the outline as it was at the start, after 1.5
		// seconds.
		for (int i = 0; i < 10; i++) {
			houseOutline.SetActive (!houseOutline.activeSelf);
			yield return new WaitForSeconds (.15f);
		}
		blinkCoroutine = null;
	}

	/// <summary>
	/// Stops the blink coroutine, set de right house outline active.
	/// </summary>
	private void StopBlinkCoroutine ()
	{
		// If the blink is stopped partway, the outline might be left on, so it is switched off
		// here.
		if (blinkCoroutine != null) {
			StopCoroutine (blinkCoroutine);
			GameObject houseOutline = houseSequences [houseToShoot].CurrentChild.transform.GetChild (1).gameObject;
			if (houseOutline.activeSelf) {
				houseOutline.SetActive (false);
			}
		}
	}
}
