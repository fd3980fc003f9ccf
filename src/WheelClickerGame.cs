using UnityEngine;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;

/// <summary>
/// Runs one round of wheels in two halves: a size is picked, wheels fall until half the target is
/// hit, then a new size is picked for the rest.
/// </summary>
public class WheelClickerGame : MainGameScript
{
	/// <summary>
	/// The clicked wheels.
	/// </summary>
	public int clicked;
	/// <summary>
	/// The to click.
	/// </summary>
	public int toClick = 15;
	/// <summary>
	/// The y target.
	/// </summary>
	public float yTarget = -7.89f;
	/// <summary>
	/// The wheel interval.
	/// </summary>
	public float wheelInterval = 2f;
	/// <summary>
	/// The time to complete a fall.
	/// </summary>
	public float wheelFallSpeed = 1f;

	public AudioClip bgSound;
	public AudioClip goodFxSound;
	public AudioClip badFxSound;
	public AudioClip[] speechFX;
	public GameObject relistenButton;

	public LifeHUD lifeHUD;
	/// <summary>
	/// The good effect prefab.
	/// </summary>
	public GameObject goodEffectPrefab;
	/// <summary>
	/// The big wheel prefab.
	/// </summary>
	public ObjectSequence bigWheelPrefab;
	/// <summary>
	/// The small wheel prefab.
	/// </summary>
	public ObjectSequence smallWheelPrefab;
	/// <summary>
	/// The spawn points.
	/// </summary>
	public Transform[] spawnPoints;
	/// <summary>
	/// The index of the wheel.
	/// </summary>
	int wheelIndex;
	/// <summary>
	/// The index of the wheel spawn point.
	/// </summary>
	Randomizer wheelSpawnRandom;
	Randomizer wheelTypeRandom;
	/// <summary>
	/// The size of the random wheel.
	/// </summary>
	Randomizer rndWheelSize;
	/// <summary>
	/// If big wheels are good
	/// </summary>
	bool bigIsGood;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip[] speechFXClip;
	private SoundClip bgClip;
	private AudibleSound wheelToFindSound;

	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();

		bgClip = sManager.addSound (bgSound, "BACKGROUND");
		bgClip.RelativeVolume = 0.126f;

		goodFXClip = sManager.addSound (goodFxSound, "SFX");
		badFXClip = sManager.addSound (badFxSound, "SFX");

		speechFXClip = new SoundClip[speechFX.Length];
		for (int i = 0; i < speechFX.Length; i++) {
			speechFXClip[i] = sManager.addSound (speechFX [i], "VOICE");
		}

		sManager.Play (bgClip).loop = true;

		// Yields 1 or 2; putQ maps 1 to big wheels and 2 to small ones.
		rndWheelSize = new Randomizer (1, 2);
		relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;
		wheelTypeRandom = new Randomizer(bigWheelPrefab.children);
		// Chosen once, so every wheel of the game shows the same child look, big or small.
		wheelIndex = wheelTypeRandom.getRandom ();
		wheelSpawnRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom> (spawnPoints);
		putQ ();
	}

	/// <summary>
	/// Make the Quention
	/// </summary>
	private void putQ ()
	{
		// rndWheelSize gives 1 or 2, so 1 means big wheels are wanted and 2 means small ones.
		bigIsGood = rndWheelSize.getRandom () - 1 < 1 ? true : false;
		// Add firt wheel
		addWheel ();
		// Spawn a new wheel
		InvokeRepeating ("addWheel", wheelInterval, wheelInterval);
		if (bigIsGood) {
			wheelToFindSound = sManager.Play (speechFXClip [0]);
			Debug.Log ("Big wheels");
		} else {
			wheelToFindSound = sManager.Play (speechFXClip [1]);
			Debug.Log ("Small wheels");
		}
	}

	private void RelistenButtonClicked (GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MouseDown) {
			// Replays the last prompt if it has stopped, rather than starting a second copy over
			// it.
			if (wheelToFindSound != null) {
				if (!wheelToFindSound.isPlaying) {
					wheelToFindSound.Play ();
				}
			} else {
				if (bigIsGood) {
					wheelToFindSound = sManager.Play (speechFXClip [0]);
					Debug.Log ("Big wheels");
				} else {
					wheelToFindSound = sManager.Play (speechFXClip [1]);
					Debug.Log ("Small wheels");
				}
			}
		}
	}
	/// <summary>
	/// Add a wheel by random
	/// </summary>
	private void addWheel ()
	{
		ObjectSequence wheelSelacted;
		if (bigIsGood) {
			// About 60% of wheels are of the wanted size, so the player always has something to
			// skip.
			if (Random.Range (0f, 1f) < 0.6f)
				wheelSelacted = bigWheelPrefab;
			else
				wheelSelacted = smallWheelPrefab;
		} else {
			if (Random.Range (0f, 1f) < 0.6f)
				wheelSelacted = smallWheelPrefab;
			else
				wheelSelacted = bigWheelPrefab;
		}
		ObjectSequence tempWheel = Object.Instantiate (wheelSelacted);
		// Set spawn
		tempWheel.transform.position = spawnPoints [wheelSpawnRandom.getRandom ()].position;
		// Tween
		Vector3 pos = tempWheel.transform.position;
		pos.y = yTarget;
		// The fall takes wheelFallSpeed seconds whatever the distance, so a larger value makes the
		// wheel slower.
		tempWheel.transform.DOMove (pos, wheelFallSpeed).SetEase (Ease.Linear).OnComplete (() => {
			wheelDone (tempWheel);
		});
		// Set wheel child
		tempWheel.setCurrentChildIndex (wheelIndex);
		tempWheel.gameObject.AddComponent<SequenceMouseEvent> ().MouseEvent += doClick;
	}

	/// <summary>
	/// Button listener
	/// </summary>
	/// <param name="target">Target.</param>
	private void doClick (ObjectSequence target, MouseEventType type)
	{
		if (type == MouseEventType.MouseDown) {
			
			string value = bigIsGood ? "Big" : "Small";
			// The right size is told apart by the prefab name, so the big and small prefabs must
			// keep "Big" and "Small" in their names.
			if (target.gameObject.name.Contains (value)) {
				clicked++;
				Debug.Log ("Good click");
				sManager.Play (goodFXClip);
				Object.Instantiate (goodEffectPrefab, target.transform.position, Quaternion.identity);
				// With toClick 15, the switch comes at 7 hits (integer division) and the end at
				// 15. The new question starts a second InvokeRepeating, so the old one is
				// cancelled first.
				if (clicked == toClick / 2) {
					CancelInvoke ("addWheel");
					putQ ();
				} else if (clicked >= toClick) {
					// Stops the falls still running so no OnComplete fires after the game has
					// ended.
					DOTween.KillAll ();
					CancelInvoke ("addWheel");
					Debug.Log ("end game good");
					die (1);

					return;
				}
			} else {
				Debug.Log ("Bad click");
				sManager.Play (badFXClip);
				if (lifeHUD.decreaseLifes () == 0) {
					Debug.Log ("END GAME BAD");
					die (0);
					return;
				}
			}
			// Also reached after a wrong click that leaves lives, so wrong wheels vanish too.
			Object.Destroy (target.gameObject);
		}
	}
	/// <summary>
	/// Get's called when a wheel ends his path
	/// </summary>
	/// <param name="tempWheel">Temp wheel.</param>
	private void wheelDone (ObjectSequence tempWheel)
	{
		Object.Destroy (tempWheel.gameObject);
	}
}
