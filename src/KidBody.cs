/*
 * Shows one kid whose body ObjectSequence switches between standing (child 0) and sitting (child
 * 1). Each pose has its own head, body, number and dot sequences, which enforceApperance sets to
 * the kid's appearance index and shirt number. Setting NumberOnShirt redraws at once, and Init
 * picks a new appearance and seats the kid. A sad face while standing turns back into a happy
 * seated kid after sadFaceBlock seconds.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Visual;
using EduUtils.GameUtil;
using System.Collections.Generic;
using EduUtils.Events;
public class KidBody : MonoBehaviour {

    public ObjectSequence body;
    public ObjectSequence[] head;
    public ObjectSequence[] number;
    public ObjectSequence[] dots;
    public ObjectSequence[] bodyAppierences;


    public KidHead[] headStateUp;

    public KidHead[] headStateDown;

    


    private bool _isStandin;
    public bool isStanding { get { return _isStandin; } }
    public float sadFaceBlock = 0.5f;
    /// <summary>
    /// Shared by every kid, so appearances come from one pool that resets when it runs out.
    /// </summary>
    private static Randomizer headRandom;
    private static Randomizer bodyIndexRandom;
    private int appieranceIndex = 0;
    private int _numberOnShirt = 0;
    public int NumberOnShirt {
        get { return _numberOnShirt; }
        set {
            _numberOnShirt = value;
            enforceApperance();
        }
    }

    /// <summary>
    /// Indexed by body pose: 0 gives headStateUp for standing and 1 gives headStateDown for
    /// sitting.
    /// </summary>
    private List<KidHead[]> headStates = new List<KidHead[]>();
	
	/// <summary>
	/// headStates must be filled before Init, since Init calls Sit, which indexes it.
	/// </summary>
	void Awake() {
        headStates.Add(headStateUp);
        headStates.Add(headStateDown);
        Init();
	}

    public void Init() {
        if (headRandom == null) {
            headRandom = new Randomizer(head[0].children, false);
        } 

        if(!headRandom.randomRule.hasNumbersLeft()){
				headRandom.randomRule.Reset();
		}
        appieranceIndex = headRandom.getRandom();
        Sit();
    }

    private void enforceApperance() {
        head[body.CurrentChildIndex].setCurrentChildIndex(appieranceIndex);
        bodyAppierences[body.CurrentChildIndex].setCurrentChildIndex(appieranceIndex);
        number[body.CurrentChildIndex].setCurrentChildIndex(_numberOnShirt);
        dots[body.CurrentChildIndex].setCurrentChildIndex(_numberOnShirt);
    }

    private void Sit(){
        _isStandin = false;
        body.setCurrentChildIndex(1);
        enforceApperance();
        headStates[(int)body.CurrentChildIndex][appieranceIndex].sadHead.enabled = false;
        headStates[(int)body.CurrentChildIndex][appieranceIndex].happyHead.enabled = true;
    }

    public void doHappyFace(){
        headStates[(int)body.CurrentChildIndex][appieranceIndex].sadHead.enabled = false;
        headStates[(int)body.CurrentChildIndex][appieranceIndex].happyHead.enabled = true;
    }

    /// <summary>
    /// Warns and does nothing while sitting; otherwise the sad head shows until sadFaceReset seats
    /// the kid again.
    /// </summary>
    public void doSadFace() {
        if (!isStanding) {
            Debug.LogWarning("Kid should not have sad face while sitting!");
            return;
        }
        headStates[(int)body.CurrentChildIndex][appieranceIndex].sadHead.enabled = true;
        headStates[(int)body.CurrentChildIndex][appieranceIndex].happyHead.enabled = false;
        StartCoroutine(sadFaceReset());
    }
    private IEnumerator sadFaceReset() {
        yield return new WaitForSeconds(sadFaceBlock);
        Sit();
    }
    public void Stand() {
        _isStandin = true;
        body.setCurrentChildIndex(0);
        enforceApperance();
    }
}
