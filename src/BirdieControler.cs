using UnityEngine;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;

/// <summary>
/// The player taps to push the bird up against gravity; falling too low or touching an obstacle
/// costs a life.
/// </summary>
public class BirdieControler : MainGameScript
{
	public AudioClip bgSound;
	public AudioClip goodFxSound;
	public AudioClip badFxSound;
	public AudioClip explosionFxSound;

	/// <summary>
	/// The life HUD.
	/// </summary>
	public LifeHUD lifeHUD;
	/// <summary>
	/// The body.
	/// </summary>
	Rigidbody2D body;
	/// <summary>
	/// The good effect prefab.
	/// </summary>
	public GameObject goodEffectPrefab;
	/// <summary>
	/// The explosion effect prefab.
	/// </summary>
	public GameObject explosionEffectPrefab;
	/// <summary>
	/// The bg move animation.
	/// </summary>
	public DOTweenAnimation bgMoveAnim;
	/// <summary>
	/// If end.
	/// </summary>
	bool isEnd;
	/// <summary>
	/// The force to add to the bird.
	/// </summary>
	public float forceToAdd = 2f;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip explosionFXClip;
	private SoundClip bgClip;

	void Awake ()
	{
		body = GetComponent<Rigidbody2D> ();
	}

	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();

		bgClip = sManager.addSound (bgSound, "BACKGROUND");
		bgClip.RelativeVolume = 0.126f;

		goodFXClip = sManager.addSound (goodFxSound, "SFX");
		goodFXClip.RelativeVolume = 0.2f;

		badFXClip = sManager.addSound (badFxSound, "SFX");
		explosionFXClip = sManager.addSound (explosionFxSound, "SFX");

		sManager.Play (bgClip).loop = true;
	}

	void Update ()
	{
		if (isEnd)
			return;
		// Below this height the bird counts as fallen; it is put back near the middle with its
		// speed cleared instead of being respawned.
		if (transform.position.y < -6.5f) {
			sManager.Play (badFXClip);
			if (lifeHUD.decreaseLifes () == 0) {
				isEnd = true;
				DOTween.KillAll ();
				body.isKinematic = true;
				Debug.Log ("end game bad");
				die (0);
				return;
			}
			transform.position = new Vector3 (transform.position.x, -0.02f, transform.position.z);
			gameObject.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		}
		// Taps still count on the same frame a fall was punished.
		if (Input.GetMouseButtonDown (0)) {
			sManager.Play (goodFXClip);
			// AddForce here uses the default Force mode, so each tap adds forceToAdd for a single
			// physics step.
			body.AddForce (new Vector2 (0, forceToAdd));
		}
	}

	/// <summary>
	/// If hits a rubble
	/// </summary>
	/// <param name="other">The collider</param>
	void OnTriggerEnter2D (Collider2D other)
	{
		Debug.Log ("BAD HIT");
		sManager.Play (explosionFXClip);
		// The scroll is paused while the bird is hidden, so the bird comes back at the same point
		// of the level.
		bgMoveAnim.DOPause ();
		Instantiate (explosionEffectPrefab, transform.position, Quaternion.identity);
		gameObject.SetActive (false);
		Destroy (other.gameObject);
		if (lifeHUD.decreaseLifes () == 0) {
			isEnd = true;
			DOTween.KillAll ();
			body.isKinematic = true;
			Debug.Log ("end game bad");
			die (0);
			return;
		}
		// The Invoke is still called after SetActive(false); it runs because this MonoBehaviour
		// stays enabled.
		Invoke ("RestartSpaceship", 1f);
	}
	/// <summary>
	/// Restarts the spaceship.
	/// </summary>
	void RestartSpaceship ()
	{
		bgMoveAnim.DOPlay ();
		gameObject.SetActive (true);
	}
	/// <summary>
	/// Dones the game.
	/// </summary>
	public void doneGame ()
	{
		body.isKinematic = true;
		Instantiate (goodEffectPrefab, transform.position, Quaternion.identity);
		Debug.Log ("End game no hit start anim");
		var path = new []{ new Vector3 (0.08757383f, 0.03206266f, 0f), new Vector3 (5.230169f, 1.263003f, 0f), new Vector3 (7.992946f, 3.998425f, 0f), new Vector3 (9.552136f, 7.609184f, 0f) };
		// The exit path runs for two seconds before the win is reported.
		transform.DOPath (path, 2f, PathType.CatmullRom, PathMode.TopDown2D).SetEase (Ease.Linear).OnComplete (endGameGoodDoneAnim);
	}
	/// <summary>
	/// Ends the game.
	/// </summary>
	void endGameGoodDoneAnim ()
	{
		isEnd = true;
		Debug.Log ("End game good");
		die (1);
	}
}
