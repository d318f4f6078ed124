/*
 * At start, stops this box collider from colliding with the box collider of one object tagged
 * Wall.
 */
using UnityEngine;

public class Collider_Ignore_Walls : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject ignore = GameObject.FindGameObjectWithTag ("Wall");
		Physics2D.IgnoreCollision (ignore.GetComponent<BoxCollider2D> (), GetComponent<BoxCollider2D> ());
	}
}
