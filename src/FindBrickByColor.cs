/*
 * Runs a color-matching round: a spoken color is requested, each row of bricks gets one brick of
 * that color at a random position, and the player clicks that brick row by row while the Crito
 * object travels onto each one. putQ builds a set of rows, BrickClicked judges clicks on the
 * current row and starts Crito's tween, and StopCritoMove either opens the next row or, after the
 * last row, slides in the other set of rows and calls putQ again. canClick gates all input while
 * sounds, tweens and slides run. Wrong clicks cost lives through lifeHUD, and die(0) or die(1)
 * ends the game.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Interface;
using System.Collections.Generic;

public class FindBrickByColor : MainGameScript {

	public int toAsk = 3;

	public AudioClip bgSound;
	public AudioClip goodFxSound;
	public AudioClip badFxSound;
	public AudioClip[] speechFX;

	public LifeHUD lifeHUD;
	public GameObject relistenButton;

	public GameObject goodEffectPrefab;

	public Transform critoTransform;
	public Animator critoAnimator;

	public Transform[] brickParents;
	/// <summary>
	/// Two sets of rows that take turns on screen, chosen by isFirstBricks. Row 0 only holds
	/// Crito's starting brick, and element 0 of row 0 in bricks also shows the requested color, so
	/// Start wires clicks only from row 1 up.
	/// </summary>
	public MultiDimensionalSpriteArray[] bricks;
	public MultiDimensionalSpriteArray[] secondBricks;
	/// <summary>
	/// Index of the row the next good click must land in. putQ resets it to 1, and once it reaches
	/// bricks.Length every row of the set is done.
	/// </summary>
	int clickCount = 1;

	public bool canClick = false;
	bool isFirstBricks = true;

	/// <summary>
	/// Sets put up so far, counted in putQ. With toAsk 3: the first set makes it 1 and the second
	/// makes it 2; after the third set it is 3, which is not below toAsk, so die(1) follows.
	/// </summary>
	int asked = 0;
	Randomizer rndGoodColor;
	Randomizer rndBadColor;
	Randomizer rndPosition;
	List<GameObject> clickedBricks;
	int goodColorIndex;

	SoundManager sManager;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	SoundClip[] speechFXClip;
	SoundClip bgClip;
	AudibleSound reListenSound;

	TimeCalculator timeCalc = new TimeCalculator (1f, 0.3f);

	// Use this for initialization
	void Start () {
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		bgClip = sManager.addSound(bgSound, "BACKGROUND") as SoundClip;
		bgClip.RelativeVolume = 0.126f;
		goodFXClip = sManager.addSound(goodFxSound, "SFX") as SoundClip;
		badFXClip = sManager.addSound(badFxSound, "SFX") as SoundClip;
		speechFXClip = new SoundClip[speechFX.Length];
		for (int i = 0; i < speechFX.Length; i++) {
			speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE") as SoundClip;
		}

		sManager.Play(bgClip).loop = true;

		for(int j=1; j<bricks.Length; j++){
			for (int i = 0; i < bricks [j].elements.Length; i++) {
				bricks [j].elements [i].gameObject.GetOrAddComponent<MouseEventSystem> ().MouseEvent += BrickClicked;
				secondBricks [j].elements [i].gameObject.GetOrAddComponent<MouseEventSystem> ().MouseEvent += BrickClicked;
			}
		}


		// Color count and bricks per row are read from the first row of bricks and used for both
		// sets.
		rndGoodColor = new Randomizer (1, bricks[0].elements[0].children.Length, false);
		rndPosition = new Randomizer (1, bricks[0].elements.Length, false);

		relistenButton.GetOrAddComponent<MouseEventSystem> ().MouseEvent += RelistenButtonClicked;

		putQ ();
	}

	void RelistenButtonClicked(GameObject target, MouseEventType type){
		if (type == MouseEventType.MOUSE_UP && canClick) {
			if (reListenSound != null) {
				if (!reListenSound.isPlaying) {
					reListenSound.Play ();
				}
			} else {
				reListenSound = sManager.Play (speechFXClip [goodColorIndex]);
			}

		}
	}

	void BrickClicked(GameObject target, MouseEventType type){

		if (type == MouseEventType.MOUSE_UP && canClick && !clickedBricks.Contains(target)) {
			MultiDimensionalSpriteArray[] bricksToCheck;
			if (isFirstBricks) {
				bricksToCheck = bricks;
			} else {
				bricksToCheck = secondBricks;
			}
			// Only bricks in the current row count. A click elsewhere returns with no sound, no
			// life lost and nothing recorded.
			int found = System.Array.IndexOf (bricksToCheck[clickCount].elements, target.GetComponent<ObjectSequence>());
			if (found == -1) {
				return;
			}
			// Recorded before judging, so each wrong brick can cost at most one life.
			clickedBricks.Add (target);
			if ((int)target.GetComponent<ObjectSequence> ().CurrentChildIndex == goodColorIndex) {
				Debug.Log ("GOOD CLICK");
				sManager.Play (goodFXClip);
				canClick = false;
				clickCount++;
				Instantiate (goodEffectPrefab, target.transform.position, Quaternion.identity);

				critoAnimator.enabled = true;

				Vector3 diff = target.transform.position - critoTransform.position;
				// Atan2 gives the angle from the x axis, and subtracting 90 points Crito's up axis
				// at the target. For a target straight right, Atan2 is 0 and the rotation is -90
				// degrees.
				float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg - 90f;
				Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
				critoTransform.rotation = rot;

				// Travel time is derived from the distance by timeCalc, so the linear tween keeps
				// a steady pace over short and long hops.
				float time = timeCalc.calcTime (critoTransform.position, target.transform.position);

				critoTransform.DOMove (target.transform.position, time).SetEase (Ease.Linear).OnComplete(StopCritoMove);
			} else {
				Debug.Log ("BAD CLICK");
				sManager.Play (badFXClip);
				if (lifeHUD.decreaseLifes () == 0) {
					Debug.Log ("END GAME BAD");
					canClick = false;
					die (0);
				}
			}
		}
	}


	void StopCritoMove(){
		critoTransform.rotation = Quaternion.identity;
		critoAnimator.enabled = false;
		if (clickCount >= bricks.Length) {
			if (asked >= toAsk) {
				Debug.Log ("END GAME GOOD");
				die (1);
			} else {
				// After the last row, the sets swap. putQ fills the incoming set, but it also sets
				// canClick to true, so input is shut again until the slide ends.
				isFirstBricks = !isFirstBricks;
				putQ ();
				canClick = false;
				critoTransform.parent = brickParents[0];
				// The outgoing set moves from 0 down to -10.8 over 3 s and is then parked at 10.8,
				// ready to come in next time. The incoming set moves to 0 at the same speed. Crito
				// is parented during the slide so it rides along, and it is unparented afterwards.
				brickParents[isFirstBricks?1:0].DOMoveY (-10.8f, 3f).SetEase (Ease.Linear).OnComplete(()=>{
					critoTransform.parent = null;
					brickParents[isFirstBricks?1:0].position = new Vector3 (0f, 10.8f, 0f);
				});
				brickParents [isFirstBricks ? 0 : 1].DOMoveY (0, 3f).SetEase (Ease.Linear).OnComplete (() => {canClick = true;});
			}
		} else {
			MultiDimensionalSpriteArray[] bricksToCheck;
			if (isFirstBricks) {
				bricksToCheck = bricks;
			} else {
				bricksToCheck = secondBricks;
			}
			// Crito has reached the current row, so the color effect that putQ enabled on the next
			// row is switched off before clicks resume.
			for (int i = 0; i < bricksToCheck [clickCount].elements.Length; i++) {
				_2dxFX_Color c = bricksToCheck [clickCount].elements [i].CurrentChild.GetComponent<_2dxFX_Color> ();
				if (c != null) {
					c.enabled = false;
				}
			}
			canClick = true;
		}
	}

	void putQ(){
		asked++;
		clickCount = 1;
		clickedBricks = new List<GameObject> ();
		if (!rndGoodColor.randomRule.hasNumbersLeft()) {
			rndGoodColor.randomRule.Reset();
		}
		// The draw is shifted down by one to serve as a zero-based child index. The randomizer is
		// reset whenever it runs out, so colors repeat only after a full cycle.
		goodColorIndex = rndGoodColor.getRandom (false) - 1;

		reListenSound = sManager.Play (speechFXClip [goodColorIndex]);



		bricks[0].elements[0].setCurrentChildIndex (goodColorIndex);
		Debug.Log ("Color to click: " + bricks [0].elements [0].CurrentChild.name);
		MultiDimensionalSpriteArray[] bricksToCheck;
		if (isFirstBricks) {
			bricksToCheck = bricks;
		} else {
			bricksToCheck = secondBricks;
		}

		Vector3 criticoPos = bricksToCheck [0].elements [0].transform.position;
		for (int i = 0; i < bricksToCheck.Length; i++) {
			// Each row gets a fresh bad-color randomizer, so wrong colors vary within a row before
			// repeating.
			rndBadColor = new Randomizer (1, bricks[0].elements[0].children.Length, false);

			if (!rndPosition.randomRule.hasNumbersLeft()) {
				rndPosition.randomRule.Reset();
			}
			// Only this position in the row receives goodColorIndex. On row 0 its position becomes
			// Crito's start.
			int position = rndPosition.getRandom (false) - 1;
			for (int j = 0; j < bricksToCheck[i].elements.Length; j++) {
				if (j == position) {
					bricksToCheck [i].elements [j].setCurrentChildIndex (goodColorIndex);
					if (i == 0) {
						criticoPos = bricksToCheck [i].elements [j].transform.position;
					}
				} else {
					int random;
					// Draws are repeated until they differ from goodColorIndex, which keeps every
					// other brick off the requested color.
					do {
						if (!rndBadColor.randomRule.hasNumbersLeft()) {
							rndBadColor.randomRule.Reset();
						}
						random = rndBadColor.getRandom (false)-1;
					} while(random == goodColorIndex);
					bricksToCheck [i].elements [j].setCurrentChildIndex (random);
				}
				// Rows from 2 upward get their color effect on, while row 1 is left as the first
				// target. StopCritoMove turns the effect off on each row as it becomes current.
				if (i >= 2) {
					_2dxFX_Color c = bricksToCheck [i].elements [j].CurrentChild.GetComponent<_2dxFX_Color> ();
					if (c != null) {
						if (!c.enabled) {
							c.enabled = true;
						}
					}
				}
			}
		}
		critoTransform.position = criticoPos;

		canClick = true;
	}
}
