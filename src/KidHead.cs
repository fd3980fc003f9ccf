/*
 * Holds the sad and happy head renderers that KidBody switches.
 */
using UnityEngine;

public class KidHead : MonoBehaviour {

    public SpriteRenderer sadHead;
    public SpriteRenderer happyHead;
}
