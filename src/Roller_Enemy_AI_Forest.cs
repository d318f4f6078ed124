/*
 * Ground walker that rolls at the player: it aims once, holds still for StayTime, then keeps
 * rolling that way without re-aiming until the aggro countdown runs out. A hit while rolling and
 * not countered only bounces it back without damage, and a counter restarts the pause.
 */
using UnityEngine;
using System.Collections;

public class Roller_Enemy_AI_Forest : Ground_Enemy_AI
{
	protected bool Rolling;
	public float StayTime = 1;
	public float StayTimeStore = 1;
	protected override void TrackPlayer()
	{
		// Aiming runs only while Rolling is false, so it happens once per pursuit; afterwards the
		// else branches freeze x for StayTime, 1 s by default, and then let it roll.
		if (AggroTimer <= 0 && Rolling == false) 
		{
			if (Player.transform.position.x < transform.position.x) 
			{
				if (MovementSpeed > 0) 
				{
					MovementSpeed *= -1;
				}
				if (transform.localScale.x > 0) 
				{
					transform.localScale = new Vector2 (transform.localScale.x * -1, transform.localScale.y);
				}
			} 
			else if (Player.transform.position.x > transform.position.x) 
				{
					if (MovementSpeed < 0) 
					{
						MovementSpeed *= -1;
					}
					if (transform.localScale.x < 0) 
					{
						transform.localScale = new Vector2 (transform.localScale.x * -1, transform.localScale.y);
					}
				}
			AggroTimer = AggroTimer_Store;
		} 
		else if(StayTime >= 0)
			{
				ThisRB.constraints = RigidbodyConstraints2D.FreezePositionX;
				StayTime -= Time.deltaTime;
			}
			else 
			{
				gameObject.GetComponent <Rigidbody2D> ().constraints = RigidbodyConstraints2D.None;
				gameObject.GetComponent <Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeRotation;
			}


		// StatusCheck counts StillAggro down before this runs, so the reset branch runs on the
		// last pursuit frame, when it has just dropped below zero, and readies the next pursuit.
		if(StillAggro >= 0)
		{
			AggroTimer -= Time.deltaTime;
			Rolling = true;
		}
			else 
			{
				Rolling = false;
				StayTime = StayTimeStore;
				AggroTimer = 0;
			}
	}

	protected override void Attacked()
	{
		if(!Rolling && !IsCountered)
		{
			RecoveryTime = RecoveryTime_Store;
			ThisRB.velocity = new Vector2(0f,0f);
			if(Player.transform.position.x > transform.position.x)
			{
				ThisRB.velocity = new Vector2(-15f, 8f);
			}
			else
			{
				ThisRB.velocity = new Vector2(15f, 8f);
			}
			GetDamaged();
		}
		if(Rolling && !IsCountered)
		{
			RecoveryTime = RecoveryTime_Store;
			ThisRB.velocity = new Vector2(0f,0f);
			if(Player.transform.position.x > transform.position.x)
			{
				ThisRB.velocity = new Vector2(-3f, 10f);
			}
			else
			{
				ThisRB.velocity = new Vector2(3f, 10f);
			}

		}
		if(IsCountered)
		{
			GetDamaged();
		}
	}
	protected override void Countered()
	{
		// Runs after base Countered has started the hitstun coroutine, restarting the pause and
		// the aggro interval for when it recovers.
		base.Countered();
		StayTime = StayTimeStore;
		AggroTimer = AggroTimer_Store;
	}

	protected override IEnumerator WaitforHitstun()
	{
		CounterTime = CounterTime_Store;
		ThisRB.constraints = RigidbodyConstraints2D.FreezeAll;
		yield return new WaitForSecondsRealtime(0.1f);
		ThisRB.constraints = RigidbodyConstraints2D.FreezeRotation;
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
