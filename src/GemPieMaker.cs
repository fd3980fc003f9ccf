/*
 * Runs a counting-and-matching round: a spoken prompt asks for a number of pies and a jam type,
 * the player moves that many pies onto plates, then picks the matching jar. putQ draws the count
 * and jam and opens pie clicks. PieClicked fills plates and, at the requested count, switches to
 * jar clicks. JarClicked starts the PutJamsOnPlates coroutine, which animates spoons spreading jam
 * on each pie and then either ends the game or resets the scene and calls putQ. The flags
 * canClickPies and canClickJars make the two phases exclusive.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Interface;

public class GemPieMaker : MainGameScript {

	public int toAsk = 5;

	public AudioClip bgSound;
	public AudioClip goodFxSound;
	public AudioClip badFxSound;
	public AudioClip[] speechFX;

	public LifeHUD lifeHUD;
	public GameObject relistenButton;

	public GameObject goodEffectPrefab;
	public GameObject badEffectPrefab;

	public GameObject[] jars;
	public GameObject[] leftPies;
	public ObjectSequence[] spoons;
	public Transform[] spoonTransforms;
	public GameObject[] platePies;
	public MultiDimensionalSpriteArray[] plateJams;
	public ObjectSequence[] filledPies;

	public Transform[] spoonToMovePositions;

	public bool canClickJars=false;
	public bool canClickPies = false;

	/// <summary>
	/// Rounds started, counted in putQ. PutJamsOnPlates ends the game once it reaches toAsk.
	/// </summary>
	int asked = 0;
	Randomizer rndJam;
	Randomizer rndNumberOfPie;
	int currentPieNumber;
	int currentJamIndex;
	int piesClicked;
	System.Collections.Generic.List<GameObject> clickedPies;
	System.Collections.Generic.List<GameObject> clickedJars;
	int currentPlateIndex;
	/// <summary>
	/// Starting heights of the spoons, captured in Start so every spoon can return to where it
	/// began.
	/// </summary>
	float[] spoonInitialPositionY;

	SoundManager sManager;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	SoundClip[] speechFXClip;
	SoundClip bgClip;
	AudibleSound reListenSound;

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

		foreach (GameObject g in leftPies) {
			g.GetOrAddComponent<MouseEventSystem>().MouseEvent += PieClicked;
		}
		foreach (GameObject g in jars) {
			g.GetOrAddComponent<MouseEventSystem>().MouseEvent += JarClicked;
		}

		rndJam = new Randomizer (1, jars.Length, false);
		rndNumberOfPie = new Randomizer (1, leftPies.Length, false);

		spoonInitialPositionY = new float[spoons.Length];
		for (int i = 0; i < spoonInitialPositionY.Length; i++) {
			spoonInitialPositionY [i] = spoons [i].transform.position.y;
		}

		relistenButton.GetOrAddComponent<MouseEventSystem> ().MouseEvent += RelistenButtonClicked;

		putQ ();
	}

	/// <summary>
	/// Replays the current prompt only during a clickable phase. The fallback picks the pie-count
	/// clip while jars are closed and the jam clip otherwise, using the same index scheme as putQ
	/// and PieClicked.
	/// </summary>
	void RelistenButtonClicked(GameObject target, MouseEventType type){
		if (type == MouseEventType.MOUSE_UP) {
			if (canClickPies || canClickJars) {
				if (reListenSound != null) {
					if (!reListenSound.isPlaying) {
						reListenSound.Play ();
					}
				} else {
					if (!canClickJars) {
						reListenSound = sManager.Play (speechFXClip [currentPieNumber - 1]);
						Debug.Log ("Asking for " + currentPieNumber + " pies");
					} else {
						reListenSound = sManager.Play (speechFXClip [3 + currentJamIndex]);
						Debug.Log ("Pie of type " + jars [currentJamIndex].name);
					}
				}
			}
		}
	}

	/// <summary>
	/// Waits, then tilts the given spoon to 35 degrees over one second.
	/// </summary>
	IEnumerator AnimateJam(int plateIndex, float waitTime){
		yield return new WaitForSeconds (waitTime);
		spoons [plateIndex].transform.DORotate (new Vector3 (0, 0, 35), 1f).SetEase (Ease.Linear);
	}

	void JarClicked (GameObject target, MouseEventType type){
		// Wrong jars are kept in clickedJars, so clicking the same wrong jar again does nothing.
		if (type == MouseEventType.MOUSE_UP && canClickJars && !clickedJars.Contains(target)) {
			int jarIndex = System.Array.IndexOf (jars, target); 
			if (jarIndex== currentJamIndex) {
				Debug.Log ("GOOD JAR CLICK");
				sManager.Play (goodFXClip);
				Instantiate (goodEffectPrefab, target.transform.position, Quaternion.identity);
				canClickJars = false;
				target.GetComponent<_2dxFX_Outline> ().enabled = true;
				StartCoroutine (PutJamsOnPlates ());
			} else {
				Debug.Log ("BAD JAR CLICK");
				sManager.Play (badFXClip);
				Instantiate (badEffectPrefab, target.transform.position, Quaternion.identity);
				clickedJars.Add (target);
				if (lifeHUD.decreaseLifes () == 0) {
					Debug.Log ("END GAME BAD");
					canClickJars = false;
					die (0);
				}
			}
		}
	}

	/// <summary>
	/// Plates are served one after another, about 1.6 s each. The spoon drops to its target over 1
	/// s and tilts after a 1 s delay, so the 1.3 s wait covers both moves. The jam sprite then
	/// stands in for the spoon's jam while the spoon swings back. The lambda captures this plate's
	/// renderer, so the spoon reappears only when its own return tween ends, even after the loop
	/// has moved on.
	/// </summary>
	IEnumerator PutJamsOnPlates(){
		for (int i = 0; i < currentPieNumber; i++) {
			spoons [i].setCurrentChildIndex (currentJamIndex);
			spoons [i].transform.DOMoveY (spoonToMovePositions[i].position.y, 1).SetEase (Ease.Linear);
			spoons [i].transform.DORotate (new Vector3(0f, 0f, 15f), 0.3f).SetEase (Ease.Linear).SetDelay (1f);
			yield return new WaitForSeconds (1.3f);
			SpriteRenderer spoonRenderer = spoons [i].CurrentChild.GetComponent<SpriteRenderer> ();
			spoonRenderer.enabled = false;
			plateJams [i].elements[currentJamIndex].gameObject.SetActive (true);
			yield return new WaitForSeconds (0.3f);
			plateJams [i].elements [currentJamIndex].setCurrentChildIndex(1);
			spoons [i].transform.DORotate (Vector3.zero, 0.3f).SetEase (Ease.Linear);
			spoons [i].transform.DOMoveY (spoonInitialPositionY[i], 1).SetEase (Ease.Linear).SetDelay (0.3f).OnComplete(()=>{spoonRenderer.enabled = true;});
			yield return new WaitForSeconds (0.3f);
			// The jam sprite is reset to frame 0 and hidden, and the plain plate pie is swapped
			// for a filled pie showing the chosen jam.
			plateJams [i].elements [currentJamIndex].setCurrentChildIndex(0);
			plateJams [i].elements[currentJamIndex].gameObject.SetActive (false);
			filledPies [i].gameObject.SetActive (true);
			platePies [i].SetActive (false);
			filledPies [i].setCurrentChildIndex (currentJamIndex);
			Instantiate (goodEffectPrefab, filledPies [i].transform.position, Quaternion.identity);
		}
		yield return new WaitForSeconds (2f);
		if (asked >= toAsk) {
			Debug.Log ("END GAME GOOD");
			canClickPies = false;
			canClickJars = false;
			die (1);
		} else {
			// Undoes the round's visuals: the jar outline goes off, the filled pies are hidden,
			// and any pie taken from the left side is shown again. The plate pies were already
			// hidden in the loop above.
			jars [currentJamIndex].GetComponent<_2dxFX_Outline> ().enabled = false;
			for (int i = 0; i < currentPieNumber; i++) {
				filledPies [i].gameObject.SetActive (false);
			}
			for (int i = 0; i < leftPies.Length; i++) {
				if (!leftPies [i].activeSelf) {
					leftPies [i].SetActive (true);
				}
			}
			putQ ();
		}
	}

	void PieClicked(GameObject target, MouseEventType type){
		if (type == MouseEventType.MOUSE_UP && canClickPies && !clickedPies.Contains(target)) {
			piesClicked++;
			// Any unclicked pie is good until currentPieNumber pies are taken. Each good pie is
			// hidden, so it cannot be clicked twice, and the next plate pie is shown. Counts above
			// currentPieNumber take the bad branch.
			if (piesClicked <= currentPieNumber) {
				Debug.Log ("GOOD PIE CLICK");
				sManager.Play (goodFXClip);

				Instantiate (goodEffectPrefab, target.transform.position, Quaternion.identity);
				platePies [currentPlateIndex].SetActive (true);
				currentPlateIndex++;
				// Clamped so the index never runs past the last plate.
				if (currentPlateIndex > platePies.Length - 1) {
					currentPlateIndex = platePies.Length - 1;
				}
				target.SetActive (false);
				if (piesClicked == currentPieNumber) {
					Debug.Log ("ACTIVATE JARS");
					canClickPies = false;
					canClickJars = true;
					// Speech clips below index 3 are pie-count prompts indexed by count minus one.
					// Jam prompts start at 3, offset by the jam index.
					reListenSound = sManager.Play (speechFXClip [3 + currentJamIndex]);
				}
			} else {
				Debug.Log ("BAD PIE CLICK");
				sManager.Play (badFXClip);
				Instantiate (badEffectPrefab, target.transform.position, Quaternion.identity);
				clickedPies.Add (target);
				if (lifeHUD.decreaseLifes () == 0) {
					Debug.Log ("END GAME BAD");
					canClickPies = false;
					die (0);
				}
			}
		}
	}

	void putQ(){
		asked++;
		piesClicked = 0;
		currentPlateIndex = 0;

		clickedPies = new System.Collections.Generic.List<GameObject>();
		clickedJars = new System.Collections.Generic.List<GameObject>();

		if (!rndNumberOfPie.randomRule.hasNumbersLeft()) {
			rndNumberOfPie.randomRule.Reset();
		}
		
		// Used as a count, not shifted, so it indexes its clip with minus one and also bounds the
		// spoon and plate loops.
		currentPieNumber = rndNumberOfPie.getRandom(false);	

		reListenSound = sManager.Play (speechFXClip [currentPieNumber-1]);



		if (!rndJam.randomRule.hasNumbersLeft()) {
			rndJam.randomRule.Reset();
		}

		// Shifted down by one to be a zero-based index into jars, spoons' children and plateJams
		// elements.
		currentJamIndex = rndJam.getRandom (false)-1;

		Debug.Log ("Asking for " + currentPieNumber + " pies of type " + jars [currentJamIndex].name);

		canClickPies = true;
	}
}
