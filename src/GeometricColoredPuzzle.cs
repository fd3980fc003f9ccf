using UnityEngine;
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;

/// <summary>
/// The player rebuilds an alternating row of two brick shapes, A B A B, by picking from the bricks
/// on the left; six rows win.
/// </summary>
public class GeometricColoredPuzzle : MainGameScript
{
	public AudioClip bgSound;
	public AudioClip goodFxSound;
	public AudioClip badFxSound;

	/// <summary>
	/// The poistion to start the puzzle.
	/// </summary>
	public float startBrickXPos = -3.3f;
	public float startBrickYPos = -3.86f;

	/// <summary>
	/// The HUD life.
	/// </summary>
	public LifeHUD lifeHUD;
	/// <summary>
	/// The bricks formations.
	/// </summary>
	int[] brickForms = new int[2];
	/// <summary>
	/// The last two shapes are kept so the next row never repeats either of them in its slot.
	/// </summary>
	int firstBrickType = -1;
	int secondBrickType = -1;
	/// <summary>
	/// Good end/restart particle effect.
	/// </summary>
	public ParticleSystemCleaner goodEffectPrefab;
	/// <summary>
	/// The color brick prefabs.
	/// </summary>
	public GameObject[] brickPrefabs;
	/// <summary>
	/// The left brick positions.
	/// </summary>
	public Transform[] leftBrickPositions;
	/// <summary>
	/// If the player can click.
	/// </summary>
	public bool canClick;
	/// <summary>
	/// The random brick.
	/// </summary>
	Randomizer rndBrick;
	/// <summary>
	/// The brick style.
	/// </summary>
	int brickStyle;
	/// <summary>
	/// The left bricks.
	/// </summary>
	GameObject[] leftBricks;
	/// <summary>
	/// The brick X position of the puzzle.
	/// </summary>
	float brickXPos;
	/// <summary>
	/// The index of the nect formation to click.
	/// </summary>
	int nextBrickIndex;
	/// <summary>
	/// The row count.
	/// </summary>
	int rowCount;
	/// <summary>
	/// The already clicked.
	/// </summary>
	List<GameObject> alreadyClicked;
	/// <summary>
	/// The completed bricks.
	/// </summary>
	List<GameObject> completedBricks;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip bgClip;

	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();

		bgClip = sManager.addSound (bgSound, "BACKGROUND");
		bgClip.RelativeVolume = 0.126f;

		goodFXClip = sManager.addSound (goodFxSound, "SFX");
		badFXClip = sManager.addSound (badFxSound, "SFX");
		sManager.Play (bgClip).loop = true;

		// Numbers 1..N map to child index 0..N-1 of a brick sequence, so every brick prefab needs
		// at least as many children as there are left positions.
		rndBrick = new Randomizer (1, leftBrickPositions.Length);
		putQ ();
	}
	/// <summary>
	/// Make's the question.
	/// </summary>
	private void putQ ()
	{

		completedBricks = new List<GameObject> ();
		alreadyClicked = new List<GameObject> ();

		leftBricks = new GameObject[leftBrickPositions.Length];
		for (int i = 0; i < leftBrickPositions.Length; i++) {
			GameObject temp = Object.Instantiate (brickPrefabs [brickStyle], leftBrickPositions [i].position, Quaternion.identity);
			// Every left brick is drawn from the same randomizer, so the numbers it has left are
			// used up before the forms are chosen below.
			temp.GetComponent<ObjectSequence> ().setCurrentChildIndex (rndBrick.getRandom () - 1);
			temp.GetComponent<BoxCollider2D> ().enabled = true;
			temp.GetOrAddComponent<MouseEventSystem> ().MouseEvent += LeftBrickClicked;
			leftBricks [i] = temp;
		}

		//bricks random form
		do {
			// Reset is checked inside the loop, because a retry may use up the last number still
			// left.
			if (!rndBrick.randomRule.hasNumbersLeft ())
				rndBrick.randomRule.Reset ();
			brickForms [0] = rndBrick.getRandom () - 1;
		} while(brickForms[0] == firstBrickType);
		firstBrickType = brickForms [0];
		do {
			if (!rndBrick.randomRule.hasNumbersLeft ())
				rndBrick.randomRule.Reset ();
			brickForms [1] = rndBrick.getRandom () - 1;
		} while(brickForms[1] == brickForms[0] || brickForms[1] == secondBrickType);
		secondBrickType = brickForms [1];
		
		//start bricks for puzzle
		brickXPos = startBrickXPos;
		// Three bricks are placed, A B A, so the first expected click is form index 1 (B).
		for (int i = 0; i < 3; i++) {

			GameObject temp = (GameObject)Object.Instantiate (brickPrefabs [brickStyle], new Vector3 (brickXPos, startBrickYPos), Quaternion.identity);
			ObjectSequence tempObject = temp.GetComponent<ObjectSequence> ();
			tempObject.setCurrentChildIndex (brickForms [i % 2]);
			// The 0.02 overlap closes the seams between brick sprites.
			brickXPos += tempObject.CurrentChild.GetComponent<SpriteRenderer> ().bounds.size.x - 0.02f;
			completedBricks.Add (temp);

		}
		nextBrickIndex = 1;
		canClick = true;
	}

	private void LeftBrickClicked (GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MouseDown) {
			if (canClick && !alreadyClicked.Contains (target)) {
				// alreadyClicked blocks charging a life twice for the same wrong brick; a good
				// click empties it.
				int index = (int)target.GetComponent<ObjectSequence> ().CurrentChildIndex;
				if (index == brickForms [nextBrickIndex]) {
					Debug.Log ("GOOD CLICK");
					sManager.Play (goodFXClip);
					GameObject temp = Object.Instantiate (brickPrefabs [brickStyle], new Vector3 (brickXPos, startBrickYPos), Quaternion.identity);
					completedBricks.Add (temp);
					ObjectSequence tempObject = temp.GetComponent<ObjectSequence> ();
					tempObject.setCurrentChildIndex (brickForms [nextBrickIndex]);

					alreadyClicked = new List<GameObject> ();

					// Index 0 means the brick just placed was B, and with it the fourth brick of
					// the row is done.
					if (nextBrickIndex == 0) {
						rowCount++;
						canClick = false;
						// Check game finish
						if (rowCount >= 6) {
							ParticleSystemCleaner cleaner = Object.Instantiate (goodEffectPrefab, new Vector3 (2.32f, temp.transform.position.y), Quaternion.identity);
							cleaner.ParticleSystemDone += GoodEffectDoneGameEnd;
						} else {
							ParticleSystemCleaner cleaner = Object.Instantiate (goodEffectPrefab, new Vector3 (2.32f, temp.transform.position.y), Quaternion.identity);					
							cleaner.ParticleSystemDone += GoodeEffectDone;
							// The next row goes up by one brick height less the 0.02 overlap.
							startBrickYPos += tempObject.CurrentChild.GetComponent<SpriteRenderer> ().bounds.size.y - 0.02f;
						}
					} else {
						nextBrickIndex = 0;

						brickXPos += tempObject.CurrentChild.GetComponent<SpriteRenderer> ().bounds.size.x - 0.02f;
					}
				} else {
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
	/// The row that was just finished is dimmed and a new one is built above it; the style changes
	/// at rows 2 and 4.
	/// </summary>
	private void GoodeEffectDone (ParticleSystemEvent target)
	{
		// Put the current truples a little transparent
		foreach (GameObject temp in completedBricks) {
			SpriteRenderer temp1 = temp.GetComponent<ObjectSequence> ().CurrentChild.GetComponent<SpriteRenderer> ();
			temp1.color = new Color (temp1.color.r, temp1.color.g, temp1.color.b, 0.5f);
		}
		//Remove the left truples
		foreach (GameObject temp in leftBricks) {
			Destroy (temp);
		}
		//Change the style
		if (rowCount >= 4)
			brickStyle = 2;
		else if (rowCount >= 2)
			brickStyle = 1;
		else
			brickStyle = 0;
		//Reset the bricks
		rndBrick.randomRule.Reset ();
		putQ ();
	}

	private void GoodEffectDoneGameEnd (ParticleSystemEvent target)
	{
		Debug.Log ("END GAME GOOD");
		die (1);
	}
}
