/*
 * Runs a spoken true-or-false quiz. putQ shows a random question sprite and plays its clip, and
 * StartGame opens input shortly before the clip ends. answerButtonClick compares the pressed
 * button's name with the shown question's name. A right answer plays a particle effect whose
 * completion calls effectDone, which moves on to the next question or ends the game with die(1).
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Interface;

public class SimpleTrueOrFalseGame : MainGameScript {

	public int toAsk = 10;

	public AudioClip bgSound;
	public AudioClip goodFxSound;
	public AudioClip badFxSound;
	public AudioClip[] speechFX;

	public LifeHUD lifeHUD;
	public GameObject relistenButton;

	public int asked = 0;
	public ObjectSequence questionSprite;

	public bool canClick = false;

	public GameObject trueButton;
	public GameObject falseButton;

	public ParticleSystemCleaner goodEffectPrefab;

	Randomizer qRandom;
	/// <summary>
	/// Allows only one life loss per question, and StartGame rearms it. Clicks stay open after a
	/// wrong answer, so the player can still pick the right one.
	/// </summary>
	bool canClickBad=false; 
	int currentQuestionIndex;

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

		trueButton.AddComponent<MouseEventSystem> ().MouseEvent += answerButtonClick;
		falseButton.AddComponent<MouseEventSystem> ().MouseEvent += answerButtonClick;

		relistenButton.GetOrAddComponent<MouseEventSystem> ().MouseEvent += RelistenButtonClicked;

		// Questions are drawn from the children of questionSprite, and each index also selects its
		// matching speech clip.
		qRandom = new Randomizer (questionSprite.children, false);

		putQ ();
	}

	void RelistenButtonClicked(GameObject target, MouseEventType type){
		if (type == MouseEventType.MOUSE_UP && canClick) {
			if (reListenSound != null) {
				if (!reListenSound.isPlaying) {
					reListenSound.Play ();
				}
			} else {
				reListenSound = sManager.Play (speechFXClip [currentQuestionIndex]);
			}

		}
	}

	void answerButtonClick(GameObject target, MouseEventType type){
		if (canClick && type == MouseEventType.MOUSE_UP) {
			// A button is correct when the current question child's name begins with the button's
			// own name.
			if (questionSprite.CurrentChild.name.StartsWith(target.name)) {
				Debug.Log ("good click");
				sManager.Play (goodFXClip);
				// The next question waits for the effect to finish rather than following
				// immediately, and canClick stays false until then.
				Instantiate<ParticleSystemCleaner> (goodEffectPrefab).ParticleSystemDone += effectDone;
				canClick = false;
			} else if(canClickBad){
				canClickBad = false;
				Debug.Log ("bad click!");
				sManager.Play (badFXClip);
				if (lifeHUD.decreaseLifes () == 0) {
					Debug.Log ("END GAME BAD");
					canClick = false;
					die (0);
				}
			}
		}
	}

	void effectDone(ParticleSystemEvent target){
		// asked counts opened questions. With toAsk 10, the tenth correct answer ends the game.
		if (asked >= toAsk) {
			Debug.Log ("end game good!");
			die (1);
		} else {
			putQ ();
		}
	}

	void putQ(){
		currentQuestionIndex = qRandom.getRandom (false);

		questionSprite.setCurrentChildIndex (currentQuestionIndex);
		reListenSound = sManager.Play (speechFXClip [currentQuestionIndex]);
		Debug.Log (questionSprite.CurrentChild.name);

		// Input opens 0.7 s before the spoken question ends. asked grows only then, when the
		// question becomes answerable.
		Invoke ("StartGame", reListenSound.Length - 0.7f);
	}
	void StartGame(){
		canClick = true;
		canClickBad = true;
		asked++;
	}

}
