/*
 * Ground walker that hops continually: every idle frame it tries a 12-unit jump and every pursuit
 * frame a 20-unit jump, each only when a platform contact has set Grounded since the last jump.
 */
using UnityEngine;
using System.Collections;

public class Jumper_Enemy_Forest : Ground_Enemy_AI 
{
	protected bool Grounded;
	float StayTime;
	float StayTimeStore;
	protected virtual void Jump(float JumpForce = 12)
	{
		if (Grounded)
		{
			ThisRB.velocity = new Vector2 (0f, JumpForce);
			// Clearing Grounded means another jump waits until OnCollisionEnter2D reports a new
			// platform contact.
			Grounded = false;
		}
	}

	protected override void Idle()
	{
		base.Idle ();
		Jump (12);
		if (StayTime <= StayTimeStore) 
		{
			StayTime = StayTimeStore;
		}
	}

	protected override void TrackPlayer()
	{
		base.TrackPlayer ();
		// StayTime and StayTimeStore start at zero and Idle only copies one into the other, so
		// pursuit goes straight to the rotation-only constraint.
		if (StayTime > 0) 
		{
			StayTime -= Time.deltaTime;
			ThisRB.constraints = RigidbodyConstraints2D.FreezePositionX;
			ThisRB.constraints = RigidbodyConstraints2D.FreezePositionY;
		} 
		else 
		{
			gameObject.GetComponent <Rigidbody2D> ().constraints = RigidbodyConstraints2D.None;
			gameObject.GetComponent <Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeRotation;
		}
		Jump (20f);
	}

	/// <summary>
	/// Touching a platform sets Grounded; other contacts, such as a wall, leave it as it is.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject .CompareTag ("Platform")) 
		{
			Grounded = true;
		}
		else if (collision.gameObject.CompareTag ("BasePlatform")) 
		{
			Grounded = true;
		}
	}
	protected override IEnumerator WaitforHitstun()
	{
		CounterTime = CounterTime_Store;
		yield return new WaitForSecondsRealtime(0.1f);
		GetComponent<Animator>().enabled = true;
		Anim.SetTrigger ("Countered");
		Camera.SendMessage("StartCounterShake", 0.3f);
		if (Player.transform.position.x > transform.position.x)
		{
			ThisRB.velocity = new Vector2 (-10f, 8f);
		}
		else
		{
			ThisRB.velocity = new Vector2 (10f, 8f);
		}
	}
}
