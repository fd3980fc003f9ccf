/*
 * Runs a counting game in rounds. Each round gives the kids shirt numbers, plays a voice clip for
 * the current direction, and enables clicks shortly before the clip ends. Kids must be stood up in
 * order, rising from 0 when step is 1 or falling from 2 when step is -1. Three correct kids end
 * the round with an effect whose completion starts the next round, or wins after toAsk rounds; a
 * wrong kid costs a life and loses at zero.
 */
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Interface;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
public class TheaterGame : MainGameScript {

    //Public
    public AudioClip bgSound;
    public AudioClip goodFxSound;
    public AudioClip badFxSound;
    public AudioClip[] speechFX;
    public LifeHUD lifeHUD;
    public KidBody[] kids;
    public GameObject relistenButton;
    /// <summary>
    /// Rounds started so far; StartGame raises it, and goodEffectDone compares it with toAsk.
    /// </summary>
    public int asked = 0;
    public int toAsk = 4;
    //Private
    private int step = 0;
    private Randomizer numberRandom;
    private bool canClick = false;
    private int currentNumber = 0;
    // count kid that is highlighted.
    private int goodClick = 0;

    public ParticleSystemCleaner goodEffectPrefab;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip[] speechFXClip;
    private SoundClip bgClip;

    private AudibleSound reListenSound = null;

    void Start() {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bgSound, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip = sManager.addSound(goodFxSound, "SFX");
        badFXClip = sManager.addSound(badFxSound, "SFX");
        speechFXClip = new SoundClip[(speechFX.Length)];
        for (int i = 0; i < speechFX.Length; i++) {
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
        }

        sManager.Play(bgClip).loop = true;

        foreach (KidBody kb in kids) {
            kb.gameObject.AddComponent<KidMouseEvent>().MouseEvent += kidClick;
        }
        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;
        putQ();

    }

    /// <summary>
    /// Replays the current direction's clip while clicks are on, unless that clip is still playing.
    /// </summary>
    private void RelistenButtonClicked(GameObject target, MouseEventType type) {
        if (type == MouseEventType.onMouseDown && canClick) {
            if (reListenSound != null) {
                if (!reListenSound.isPlaying)
                    reListenSound.Play();
            } else {
                reListenSound = sManager.Play(speechFXClip[(step == 1) ? 0 : 1]);
            }
        }
    }

    private void kidClick(KidBody target, MouseEventType type) {
        if (type == MouseEventType.onMouseDown && canClick && !target.isStanding) {
            target.Stand();
            target.doHappyFace();
            // currentNumber holds the last correct shirt number, so the next one is currentNumber
            // + step. With step -1 it starts at 3, so the expected sequence is 2, 1, 0.
            if (currentNumber + step == target.NumberOnShirt) {
                currentNumber += step;
                Debug.Log("good click");
                //good
                sManager.Play(goodFXClip);
                goodClick++;
                if (goodClick == (3)) {
                    canClick = false;
                    Debug.Log("good answer!");
                    ParticleSystemCleaner psc = (ParticleSystemCleaner)Instantiate(goodEffectPrefab, Vector3.zero, Quaternion.identity);
                    psc.ParticleSystemDone += goodEffectDone;
                }
            } else {

                // The kid has already stood up; doSadFace seats it again after its sadFaceBlock
                // delay.
                target.doSadFace();
                Debug.Log("bad click:" +(currentNumber + step) + " != "+target.NumberOnShirt);
                sManager.Play(badFXClip);
                if (lifeHUD.decreaseLifes() == 0) {
                    Debug.Log("END GAME BAD");
                    canClick = false;
                    die(0);
                }
            }
        }
    }

    private void goodEffectDone(ParticleSystemEvent target) {
        if (asked < toAsk) {
            putQ();
        } else {
            Debug.Log("end game good");
            die(1);
        }
    }

    /// <summary>
    /// Step is picked at random for the first round, then alternates each round so the counting
    /// direction switches.
    /// </summary>
    private void putQ() {
        numberRandom = new Randomizer(0, 2, false);
        foreach (KidBody kb in kids) {
            kb.NumberOnShirt = numberRandom.getRandom();
            kb.Init();
        }
        if(step == 0){
            step = Random.Range(0f,1f) <= 0.5f ? 1 : -1 ;
        }else{
            step = (step == 1) ? -1 : 1;
        }
        currentNumber = (step == 1) ? -1 : 3;
        Debug.Log("step:" + step);
        reListenSound = sManager.Play(speechFXClip[(step == 1) ? 0 : 1]);
        // Clicks open 0.2 seconds before the clip's length elapses.
        Invoke("StartGame", reListenSound.Length - 0.2f);
    }

    private void StartGame() {
        canClick = true;
        goodClick = 0;
        asked++;
    }
}
