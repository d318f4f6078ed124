/*
 * Drives a flying enemy: within a radius of 5 it detects the player and flies straight at it,
 * otherwise it drifts in a zigzag whose horizontal and vertical directions flip on two separate
 * timers. A counter turns on gravity and the ground collider so it drops, and CastLogic turns them
 * off after a later state change.
 */
using UnityEngine;
using System.Collections;

public class Air_Enemy_AI : AI_Parent
{
	public Collider2D Ground_Collider;
	public Collider2D Enemy_Collider;

	protected float leftright_Timer;
	public float leftright_Timer_Store;

	protected float updown_timer;
	public float updown_timer_store;

	protected bool LeftRight;
	protected bool updown;

	public LayerMask PlayerLayer;
	protected override void CastLogic()
	{
		SeePlayer = Physics2D.OverlapCircle(transform.position, 5, PlayerLayer);
		if(SeePlayer)
		{
			StillAggro = StillAggro_Store;
			Alerted();		
		}
		// StateIsChanged comes from the end of the previous Update, so gravity is removed the
		// frame after a state change.
		if(StateIsChanged)
		{
			Ground_Collider.enabled = false;
			ThisRB.gravityScale = 0;
		}
	}

	public override void Update()
	{
		base.Update();
	}

	protected override void Idle()
	{
		if (!Alert)
		{
			if (LeftRight == true && leftright_Timer <= 0)
			{
				MovementSpeed = MovementSpeed_Store;
				LeftRight = false;
				leftright_Timer = leftright_Timer_Store;
			}
			else if (LeftRight == false && leftright_Timer <= 0)
			{
				MovementSpeed = MovementSpeed_Store * -1;
				LeftRight = true;
				leftright_Timer = leftright_Timer_Store;
			}
			if (updown == false)
			{
				// MoveTowards with a negative step moves away from its target, so when
				// MovementSpeed is negative the vertical drift also runs opposite to updown.
				transform.position = Vector3.MoveTowards(transform.position, new Vector2(transform.position.x+5, transform.position.y-10000), MovementSpeed * Time.deltaTime );

			}
			if (updown == true)
			{
				transform.position = Vector3.MoveTowards(transform.position, new Vector2(transform.position.x+5, transform.position.y+10000), MovementSpeed * Time.deltaTime );

			}


			if (updown_timer <= 0)
			{
				if(updown == true)
				{
					updown = false;
				}
				else if(updown == false)
				{
					updown = true;
				}
				updown_timer = updown_timer_store;
			}
			if (updown_timer >=0)
			{
				updown_timer -= Time.deltaTime; 
			}
			if (leftright_Timer >=0)
			{
				leftright_Timer -= Time.deltaTime; 
			}
		}
	}

	protected override void TrackPlayer()
	{
		Ground_Collider.enabled = false;
		Enemy_Collider.enabled = true;
		// Zero MovementSpeed keeps the base Update from adding horizontal velocity and stops
		// DirectionCheck flipping, so facing is set only by the comparison below.
		MovementSpeed = 0f;
		ThisRB.velocity = new Vector2(MovementSpeed, 0);
		transform.position = Vector2.MoveTowards (transform.position, Player.transform.position, AggroMoveSpeed * Time.deltaTime);
		if (Player.transform.position.x < transform.position.x) 
		{
			if (transform.localScale.x > 0) 
			{
				transform.localScale = new Vector2 (transform.localScale.x * -1, transform.localScale.y);
			}
		} 
		else if (Player.transform.position.x > transform.position.x) 
		{
			if (transform.localScale.x < 0) 
			{
				transform.localScale = new Vector2 (transform.localScale.x * -1, transform.localScale.y);
			}
		}
	}
	protected override void Attacked()
	{
		if (!IsCountered) {
			RecoveryTime = RecoveryTime_Store;
			// Knockback follows the player's facing rather than relative position, and base
			// Attacked is not called, so a hit does not refresh the aggro countdown.
			if (Player.transform.localScale.x > 0) {
				ThisRB.velocity = new Vector2 (10, 10);
			} else {
				ThisRB.velocity = new Vector2 (-10, 10);
			}
		}
		GetDamaged ();
	}
	protected override void Countered()
	{
		base.Countered();
		ThisRB.gravityScale = 3;
		Ground_Collider.enabled = true;
		Enemy_Collider.enabled = false;
	}
	protected override IEnumerator WaitforHitstun()
	{
		// CounterTime is set before the wait, so StatusCheck holds the enemy in Countered and
		// disarms its Damager during the real-time 0.1 s pause.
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
