/*
 * Ground walker that charges up jumps: idle turns and pursuit checks add to JumpCharge_Count, and
 * after the base Update a count above 7 launches a 12-unit upward jump while grounded. With
 * StartAggro set it pursues even in the Idle state, and when pursuit begins it holds its x
 * position for StayTime seconds.
 */
using UnityEngine;
using System.Collections;

public class Ground_Enemy_AI_Forest : Ground_Enemy_AI
{
	protected bool Grounded;
	float StayTime = 0.35f;
	float StayTimeStore = 0.35f;
	public int JumpCharge_Count;
	public override void Update()
	{
		base.Update ();
		Jump();
	}
	protected virtual void Jump()
	{
		if (JumpCharge_Count > 7 && Grounded) {
			ThisRB.velocity = new Vector2(0f, 12f);
			JumpCharge_Count = 0;
		}
	}

	protected override void Idle()
	{
		if (!StartAggro) {
			base.Idle ();
			if(!Alert && IdleTimer <= 0)
			{
				JumpCharge_Count += 1;
			}
			// StayTime never exceeds StayTimeStore, so this refills the pause on each idle frame,
			// ready for the next pursuit.
			if (StayTime <= StayTimeStore) {
				StayTime = StayTimeStore;
			}
		} else {
			TrackPlayer ();
		}
	}

	protected override void TrackPlayer()
	{
		base.TrackPlayer ();
		if (StayTime > 0) 
		{
			StayTime -= Time.deltaTime;
			gameObject.GetComponent <Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX;
		} 
		else 
		{
			// The second assignment replaces the first, leaving only rotation frozen once the
			// pause is over.
			gameObject.GetComponent <Rigidbody2D> ().constraints = RigidbodyConstraints2D.None;
			gameObject.GetComponent <Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeRotation;
		}

		if(AggroTimer <= 0)
		{
			JumpCharge_Count += 3;
		}
	}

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
