/*
 * Runs a merge game: buttons spawn at the bottom on a repeating timer and drift to spaced-out
 * random spots, and the player selects two at a time. A selected pair swaps places in a linear
 * tween. At the halfway point Update compares their sprite indices: a match spawns one button of
 * the next index, a mismatch costs a life. Buttons that reach index 2 are counted, and collecting
 * BUTTONS_TO_COLLECT of them wins through EndGame, while hitting maxButtons or running out of
 * lives ends with die(0). The buttons list holds only loose, movable buttons; pairs in flight live
 * in pairsToCheck until Update destroys them.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Interface;
using DG.Tweening;
using EduUtils.Sound;

public class ButtonsMatch : MainGameScript {
    //Public

    private const float MIN_START_X = -6.81237f;
    private const float MAX_START_X = 2.93f;
    private const float START_Y = -7.06f;
    private const float MIN_TARGET_Y = -3.94f;
    private const float MAX_TARGET_Y = 4.25f;
    private const float MIN_TARGET_X = -8.54f;
    private const float MAX_TARGET_X = 8.57f;
    private const float FINAL_SCALE = .3f;

    /// <summary>
    /// Number of index-2 buttons that must appear before the game is won.
    /// </summary>
    private const int BUTTONS_TO_COLLECT = 10;
    private const int BUTTONS_SPRITES = 3;

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;
    public LifeHUD lifeHUD;

    /// <summary>
    /// Pairs that are currently swapping; Update resolves each one at half its tween and then
    /// removes it.
    /// </summary>
    public List<ButtonPair> pairsToCheck = new List<ButtonPair>();
    public float addButtonInterval = 3f;
    public float buttonSpeed = 5f;
    /// <summary>
    /// Smallest distance allowed between a new target and any loose button's stored destination.
    /// </summary>
    public float minDistanceBetween2 = 1.27f;

    //Private
    private int currentGoodIndex = 0;
    /// <summary>
    /// Once true, Update returns at once and EndGame does nothing, so a finished game is not ended
    /// a second time.
    /// </summary>
    private bool reallyEndTheGame = false;

    public GameObject buttonPrefab;
    public GameObject ZappPrefab;
    public ParticleSystemCleaner goodeffectPrefab;

    /// <summary>
    /// If this many loose buttons exist when the next spawn is due, the game is lost.
    /// </summary>
    public int maxButtons = 30;

    private bool hardMode = false;

    private Randomizer rndNumber;

    /// <summary>
    /// Loose buttons that can still be matched; doCheck takes pairs in flight out of it.
    /// </summary>
    public List<ButtonObject> buttons = new List<ButtonObject>();

    /// <summary>
    /// Slots for the first and second clicked button; filling the second slot triggers doCheck.
    /// </summary>
    private ObjectSequence[] selectedButtons = new ObjectSequence[2];

    private List<GameObject> completedButtons = new List<GameObject>();

    private bool canClick = true;

    /// <summary>
    /// Gives one shared swap duration for a pair from its two positions.
    /// </summary>
    private TimeCalculator timeCalc = new TimeCalculator(5f, 2f);

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip clickFXClip;
    private SoundClip bgClip;

    private bool isEnd = false;

    /// <summary>
    /// SoundManager.reset clears the shared instance before this game's clips are registered.
    /// addButton runs at once and then every addButtonInterval seconds, so a later change to that
    /// field needs the invoke restarted, as hard mode does.
    /// </summary>
    void Start() {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        sManager.Play(bgClip).loop = true;

        reallyEndTheGame = false;
        rndNumber = new Randomizer(1, 2, false);

        InvokeRepeating("addButton", 0, addButtonInterval);

    }

    /// <summary>
    /// Spawns one button per timer tick, or loses the game when maxButtons are already loose; in
    /// that case tweens are killed, click handlers removed and the timer cancelled before die(0).
    /// </summary>
    private void addButton() {
        if (buttons.Count >= maxButtons) {
            isEnd = true;
            reallyEndTheGame = true;
            DOTween.KillAll(false);
            Debug.Log("End game bad!");
            foreach (ButtonObject item in buttons) {
                if (item.GetComponent<MouseEventSystem>() != null) {
                    Destroy(item.GetComponent<MouseEventSystem>());
                }

            }
            CancelInvoke();
            die(0);
            return;
        }
        GameObject button = Instantiate<GameObject>(buttonPrefab);
        button.name = "button" + buttons.Count;

        Vector3 startPos = new Vector3(Random.Range(MIN_START_X, MAX_START_X), START_Y);
        // The rule is reset when its numbers are used up so getRandom keeps having values to draw.
        if (!rndNumber.randomRule.hasNumbersLeft()) {
            rndNumber.randomRule.Reset();
        }
        // The drawn number is shifted down by one and used as the starting child index of the
        // button's ObjectSequence.
        uint rndNum = (uint)(rndNumber.getRandom() - 1);
        button.GetComponent<ObjectSequence>().CurrentChildIndex = rndNum;
        button.transform.position = startPos;
        moveButton(button);

        // The visible child wobbles sideways in an endless linear shake while the parent travels
        // to its target.
        button.GetComponent<ObjectSequence>().CurrentChild.transform.DOShakePosition(10, new Vector3(0.1f, 0)).SetEase(Ease.Linear).SetLoops(-1);
        button.AddComponent<MouseEventSystem>().MouseEvent += buttonClick;

        buttons.Add(button.GetComponent<ButtonObject>());
    }
    /// <summary>
    /// Picks random targets inside the play area until one lies at least minDistanceBetween2 from
    /// every destination in buttons. It then stores that target on the ButtonObject for later
    /// spacing checks and tweens the button there, using a time calcTime derives from the distance.
    /// </summary>
    private void moveButton(GameObject button) {
        TimeCalculator tc = new TimeCalculator(10, buttonSpeed);
        Vector3 target = Vector3.zero;
        bool foundPosition = false;
        while (!foundPosition) {
            target = new Vector3(Random.Range(MIN_TARGET_X, MAX_TARGET_X), Random.Range(MIN_TARGET_Y, MAX_TARGET_Y));
            foundPosition = !(shouldMove(target));
        }
        button.GetComponent<ButtonObject>().destionation = target;
        button.transform.DOMove(target, tc.calcTime(button.transform.position, target));
    }

    /// <summary>
    /// Returns true when the target is closer than minDistanceBetween2 to any loose button's
    /// destination, meaning another spot must be tried; an empty list gives false.
    /// </summary>
    private bool shouldMove(Vector3 targetPosition) {
        foreach (ButtonObject bo in buttons) {
            if (Vector3.Distance(bo.destionation, targetPosition) < minDistanceBetween2) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Handles presses only while canClick. An unoutlined button is outlined and put in the first
    /// free slot, and filling the second slot runs doCheck; pressing an outlined button deselects
    /// it.
    /// </summary>
    private void buttonClick(GameObject myTarget, MouseEventType type) {
        if (type == MouseEventType.onMouseDown) {
            if (!canClick)
                return;
            ObjectSequence os = myTarget.GetComponent<ObjectSequence>();
            _2dxFX_Outline outline = os.CurrentChild.GetComponent<_2dxFX_Outline>();
            sManager.Play(clickFXClip);
            if (outline == null) {
                if (selectedButtons[0] == null) {
                    selectedButtons[0] = os;
                    outline = os.CurrentChild.AddComponent<_2dxFX_Outline>();
                    outline._OutLineSpread = 0.0011f;
                    outline._ColorX = new Color(0x09 * 1.0f / 255, 0x00, 0xFF * 1.0f / 255);

                } else if (selectedButtons[1] == null) {
                    outline = os.CurrentChild.AddComponent<_2dxFX_Outline>();
                    outline._OutLineSpread = 0.0011f;
                    outline._ColorX = new Color(0x09 * 1.0f / 255, 0x00, 0xFF * 1.0f / 255);
                    selectedButtons[1] = os;
                    doCheck();
                }
            } else {
                // Only slot 0 can hold an outlined button here, since filling slot 1 runs doCheck
                // at once, which strips both outlines and clears the slots.
                selectedButtons[0] = null;
                Destroy(outline);
            }


        }
    }
    /// <summary>
    /// Commits the selected pair. Outlines and click handlers are removed so the buttons cannot be
    /// picked again, they are drawn above the others, and their movement tweens stop. They also
    /// leave buttons, so spacing checks and the index-2 scan ignore them. Each then tweens linearly
    /// to the other's position over the same time, and the pair is queued for Update.
    /// </summary>
    private void doCheck() {
        ObjectSequence os1 = selectedButtons[0];
        ObjectSequence os2 = selectedButtons[1];

        Destroy(os1.CurrentChild.GetComponent<_2dxFX_Outline>());
        Destroy(os2.CurrentChild.GetComponent<_2dxFX_Outline>());

        canClick = false;
        Destroy(os1.gameObject.GetComponent<MouseEventSystem>());
        Destroy(os2.gameObject.GetComponent<MouseEventSystem>());


        ((SpriteRenderer) os1.CurrentChild.GetComponent<SpriteRenderer>()).sortingOrder = 1;
        ((SpriteRenderer) os2.CurrentChild.GetComponent<SpriteRenderer>()).sortingOrder = 1;

        os1.gameObject.transform.DOKill(false);
        os2.gameObject.transform.DOKill(false);

        Vector3 tP1 = os1.transform.position;
        Vector3 tP2 = os2.transform.position;

        buttons.Remove(os1.GetComponent<ButtonObject>());
        buttons.Remove(os2.GetComponent<ButtonObject>());

        float calculatedTime = timeCalc.calcTime(tP1, tP2);

        Tweener t1 = os1.gameObject.transform.DOMove(tP2, calculatedTime).SetEase(Ease.Linear);
        Tweener t2 = os2.gameObject.transform.DOMove(tP1, calculatedTime).SetEase(Ease.Linear);
        pairsToCheck.Add(new ButtonPair(os1, os2, t1, t2));
        canClick = true;
        // A fresh array empties both slots for the next selection.
        selectedButtons = new ObjectSequence[2];
    }

    void Update() {
        if (reallyEndTheGame)
            return;
        if (isEnd)
            return;
        // && binds tighter than ||, so hard mode starts on Left Alt and H held together or on
        // exactly four touches. The spawn timer is restarted because InvokeRepeating keeps its
        // original interval.
        if (!hardMode) {
            if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKey(KeyCode.H) || Input.touchCount == 4) {
                hardMode = true;
                addButtonInterval = 1;
                CancelInvoke("addButton");
                InvokeRepeating("addButton", 0, addButtonInterval);
            }
        }

        // Each loose button showing index 2 is counted once, since it is collected here and
        // removed from buttons after the loop; reaching BUTTONS_TO_COLLECT ends the game as won.
        List<ButtonObject> removedObj = new List<ButtonObject>();
        foreach (ButtonObject bo in buttons) {
            if (bo != null) {
                ObjectSequence os = bo.gameObject.GetComponent<ObjectSequence>();
                uint iindex = os.CurrentChildIndex;
                if (iindex == 2) {
                    removedObj.Add(bo);

                    Debug.Log("Found a final bubble!");

                    currentGoodIndex++;
                    if (currentGoodIndex >= BUTTONS_TO_COLLECT) {
                        canClick = false;

                        foreach (ButtonObject bObj in buttons) {
                            DOTween.Kill(bObj.GetComponent<ObjectSequence>().CurrentChild.transform, false);
                            DOTween.Kill(bObj.transform, false);
                        }

                        CancelInvoke();
                        isEnd = true;

                        foreach (ButtonObject item in buttons) {
                            if (item.GetComponent<MouseEventSystem>() != null) {
                                Destroy(item.GetComponent<MouseEventSystem>());
                            }
                        }

                        EndGame();
                    }
                }
            }
        }

        // Removal is deferred because changing buttons inside its own foreach would break the
        // enumeration.
        foreach (ButtonObject bo in removedObj) {
            buttons.Remove(bo);
        }

        Vector3 endPos = Vector3.zero;
        List<ButtonPair> toRemove = new List<ButtonPair>();
        // A pair is resolved once either tween passes half of tween1's duration, which is when the
        // two buttons meet; both tweens share one duration from doCheck.
        foreach (ButtonPair bp in pairsToCheck) {
            if (bp.tween1.Elapsed() >= (bp.tween1.Duration() / 2) || bp.tween2.Elapsed() >= (bp.tween1.Duration() / 2)) {
                Debug.Log(bp.isFinal);
                endPos = bp.button1.gameObject.transform.position;
                uint soFinal;
                // Equal indices merge into the next index; for example, two index-0 buttons give
                // soFinal 1. Unequal ones set soFinal 3, play the bad sound and take a life,
                // ending the game at zero lives.
                if (!bp.isFinal && bp.button1 != null && bp.button2 != null) {
                    if (bp.button1.CurrentChildIndex == bp.button2.CurrentChildIndex) {
                        soFinal = bp.button1.CurrentChildIndex + 1;
                    } else {
                        soFinal = 3;
                        sManager.Play(badFXClip);
                        if (lifeHUD.decreaseLifes() == 0) {
                            isEnd = true;
                            reallyEndTheGame = true;
                            DOTween.KillAll(false);
                            Debug.Log("End game bad!");
                            foreach (ButtonObject item in buttons) {
                                if (item.GetComponent<MouseEventSystem>() != null) {
                                    Destroy(item.GetComponent<MouseEventSystem>());
                                }
                            }
                            CancelInvoke();
                            die(0);
                            return;
                        }
                    }
                } else {
                    soFinal = 3;
                }
                // Tweens on both halves are stopped before the loop below destroys them.
                if (bp.button1 != null) {
                    DOTween.Kill(bp.button1.transform);
                    buttons.Remove(bp.button1.GetComponent<ButtonObject>());
                }
                if (bp.button2 != null) {
                    DOTween.Kill(bp.button2.transform);
                    buttons.Remove(bp.button2.GetComponent<ButtonObject>());
                }
                toRemove.Add(bp);

                // A soFinal below 3 spawns the merged button at button1's halfway position with a
                // zap effect. The new button gets a target and a click handler and joins buttons,
                // where an index-2 result is counted by the scan on a later frame.
                if (bp.button1 != null && bp.button2 != null) {
                    if (soFinal < 3) {
                        Instantiate(ZappPrefab, endPos, new Quaternion());
                        Debug.Log("Should unite 2 buttons");
                        GameObject button = Instantiate<GameObject>(buttonPrefab);
                        button.name = "button" + buttons.Count;
                        button.GetComponent<ObjectSequence>().CurrentChildIndex = soFinal;


                        Vector3 startPos = endPos;
                        button.transform.position = startPos;

                        completedButtons.Add(button);

                        if (!bp.isFinal) {
                            moveButton(button);
                            if (soFinal < 3) {
                                button.AddComponent<MouseEventSystem>().MouseEvent += buttonClick;
                            }

                            buttons.Add(button.GetComponent<ButtonObject>());
                        }

                    } else {
                        Debug.Log("Yellow face, explode the 2 buttons");
                    }
                }
            }

        }
        // Pairs are destroyed and dropped here, after the loop over pairsToCheck, for the same
        // enumeration reason; a matching pair also plays the good sound and effect.
        foreach (ButtonPair bp in toRemove) {
            if (bp.button1 != null && bp.button2 != null) {
                if (bp.button1.CurrentChildIndex == bp.button2.CurrentChildIndex) {
                    sManager.Play(goodFXClip);
                    Instantiate(goodeffectPrefab, endPos, new Quaternion());
                }
            }
            if (bp.button1 != null) {
                if (completedButtons.Contains(bp.button1.gameObject)) {
                    completedButtons.Remove(bp.button1.gameObject);
                }
                bp.button1.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent -= buttonClick;
                Destroy(bp.button1.gameObject);
            }
            if (bp.button2 != null) {
                if (completedButtons.Contains(bp.button2.gameObject)) {
                    completedButtons.Remove(bp.button2.gameObject);
                }
                bp.button2.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent -= buttonClick;
                Destroy(bp.button2.gameObject);
            }
            pairsToCheck.Remove(bp);
        }

    }
    /// <summary>
    /// Wins the game at most once, because the reallyEndTheGame check stops a repeat die(1).
    /// </summary>
    private void EndGame() {
        if (!reallyEndTheGame) {
            isEnd = true;
            reallyEndTheGame = true;
            DOTween.KillAll(false);
            Debug.Log("End game good!");
            die(1);
        }
    }

    /// <summary>
    /// Records one swapping pair together with its two movement tweens; Serializable lets Unity
    /// serialize the public pairsToCheck list.
    /// </summary>
    [System.Serializable]
    public struct ButtonPair {
        public ObjectSequence button1;
        public ObjectSequence button2;
        public Tweener tween1;
        public Tweener tween2;
        public bool isFinal;
        public ButtonPair(ObjectSequence b1, ObjectSequence b2, Tweener t1, Tweener t2) {
            this.button1 = b1;
            this.button2 = b2;
            this.tween1 = t1;
            this.tween2 = t2;
            this.isFinal = false;
        }
    }
}
