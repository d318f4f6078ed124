/*
 * Turns off physical contact between this object's circle collider and the player's capsule
 * collider once, at start.
 */
using UnityEngine;

public class Collider_Ignore_Player : MonoBehaviour {

	private Collider2D IgnoreCollider;
	private Collider2D ThisColliderCircle;
	// Use this for initialization
	void Start () {
		ThisColliderCircle = GetComponent<CircleCollider2D> ();
		IgnoreCollider = GameObject.FindGameObjectWithTag ("Player").GetComponent <CapsuleCollider2D > ();
		Physics2D.IgnoreCollision (IgnoreCollider, ThisColliderCircle, true);
	}
}
