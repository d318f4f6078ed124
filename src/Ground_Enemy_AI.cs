/*
 * Base for ground walkers: each frame one linecast looks for the player and another looks ahead
 * for walls, base platforms or blocks that turn it around. Idle wandering picks a random direction
 * whenever the idle timer expires but is pulled back toward the spawn x, and pursuit re-aims at
 * the player on a fixed interval.
 */
using UnityEngine;

public abstract class Ground_Enemy_AI : AI_Parent
{
	public LayerMask [] LineCastMasks;
	public float IdleRange;
	protected float Origin_X;
	protected RaycastHit2D Hit;
	public Transform Linecast_Start;
	public Transform Linecast_End;

	protected RaycastHit2D WallHit;
	public Transform Wallcast_Start;
	public Transform Wallcast_End;
	protected Ground_Enemy_AI(){ }

	public void Awake()
	{
		// Origin_X is taken in Awake, before Start and any movement, so IdleRange is measured from
		// the spawn point.
		Origin_X = transform.position.x;
	}

	protected override void CastLogic()
	{
		//Using this to cast a line to find player, adjust line in Unity Editor to expand detection
		Hit = Physics2D.Linecast (Linecast_Start.position, Linecast_End.position, LineCastMasks[0]);
		if(Hit.collider != null && Hit.collider.CompareTag("Player"))
		{
			StillAggro = StillAggro_Store;
			Alerted ();
		}
		//Using this to cast a line to find any wall, otherwise ground enemy will falls off.
		WallHit = Physics2D.Linecast (Wallcast_Start.position, Wallcast_End.position, LineCastMasks[1]);
		// An object has one tag, so at most one of these reverses the walker per frame; flipping
		// scale and speed together keeps them in agreement for DirectionCheck.
		if (WallHit.collider != null) 
		{
			if (WallHit.collider.CompareTag ("Wall")) 
			{
				transform.localScale = new Vector2 (transform.localScale.x * -1, transform.localScale.y);
				MovementSpeed *= -1;
			}
			if (WallHit.collider.CompareTag ("BasePlatform")) 
			{
				transform.localScale = new Vector2 (transform.localScale.x * -1, transform.localScale.y);
				MovementSpeed *= -1;
			}
			if (WallHit.collider.CompareTag ("Block")) 
			{
				transform.localScale = new Vector2 (transform.localScale.x * -1, transform.localScale.y);
				MovementSpeed *= -1;
			}
		}
	}

	protected override void Idle()
	{
		if(!Alert && IdleTimer <= 0)
		{
			IdleTimer = IdleTimer_Store;
			int RandomChoice = Random.Range(0,2);
			// Leaving the wander range overrides the coin toss: with Origin_X 10 and IdleRange 3,
			// x 6 forces choice 0 and an unnegated MovementSpeed_Store.
			if(transform.position.x < Origin_X - IdleRange)
			{
				RandomChoice = 0;
			}
			if(transform.position.x > Origin_X + IdleRange)
			{
				RandomChoice = 1;
			}
			switch(RandomChoice)
			{
				case 0:
					MovementSpeed = MovementSpeed_Store;
					break;
				case 1:
					MovementSpeed = MovementSpeed_Store * -1;
					break;
			}
		}
		// StatusCheck also decrements IdleTimer, so while idle it runs down at twice real time.
		if(IdleTimer >=0)
		{
			IdleTimer -= Time.deltaTime;
		}
	}

	protected override void TrackPlayer()
	{
		if(AggroTimer <= 0)
		{
			// Only the sign of MovementSpeed changes here; its size stays whatever Alerted or
			// wandering last set.
			if(Player.transform.position.x < transform.position.x)
			{
				if(MovementSpeed > 0)
				{
					MovementSpeed *= -1;
				}
				if(transform.localScale.x > 0)
				{
					transform.localScale = new Vector2 (transform.localScale.x * -1, transform.localScale.y);
				}
			}
			if(Player.transform.position.x > transform.position.x)
			{
				if(MovementSpeed < 0)
				{
					MovementSpeed *= -1;
				}
				if(transform.localScale.x < 0)
				{
					transform.localScale = new Vector2 (transform.localScale.x * -1, transform.localScale.y);
				}
			}
		AggroTimer = AggroTimer_Store;
		}
		if(AggroTimer >=0)
		{
			AggroTimer -= Time.deltaTime;
		}
	}

	protected override void Attacked()
	{
		if(!IsCountered)
		{
			RecoveryTime = RecoveryTime_Store;
			ThisRB.velocity = new Vector2(0f,0f);
			// A hit outside a counter starts recovery with a strong push away from the player;
			// during a counter it gives only a short hop, then base Attacked deals damage and
			// refreshes aggro.
			if(Player.transform.position.x > transform.position.x)
			{
				ThisRB.velocity = new Vector2(-15f, 8f);
			}
			else
			{
				ThisRB.velocity = new Vector2(15f, 8f);
			}
		}
		else
		{
			if(Player.transform.position.x > transform.position.x)
			{
				ThisRB.velocity = new Vector2(-4f, 8f);
			}
			else
			{
				ThisRB.velocity = new Vector2(4f, 8f);
			}
		}
	base.Attacked();
	}
}
