/*
 * Runs the per-frame state machine shared by the enemy classes. Update lets the subclass hook
 * CastLogic detect the player, counts down the recovery, counter and aggro timers in StatusCheck,
 * turns the resulting flags into a state in StateController, then runs that state's hook.
 * Subclasses supply behaviour by overriding the hooks, and each countdown is refilled from its
 * matching _Store field. Afterwards horizontal velocity is set from MovementSpeed and the sprite
 * is flipped to match its sign.
 */
using UnityEngine;
using System.Collections;

public class AI_Parent : MonoBehaviour
{
	protected Animator Anim;
	public GameObject Particle;

	//These are the states in the form of an AI FSM

	public enum EnemyStates
	{
		Idle,
		Aggro,
		Recovering,
		Countered,
		Death
	};

	//This is the storage of both the current and the previous state, used to know if its transitioning between states.
	EnemyStates PreviousState;
	/// <summary>
	/// PreviousState only advances in IsStateChanging, so StateIsChanged stays true for one frame
	/// after a change and subclasses read it in their next CastLogic.
	/// </summary>
	EnemyStates CurrentState;
	protected bool StateIsChanged;
	//This is the storage of common stats [Health, Speed, etc.]
	public int Health;
	public float MovementSpeed;
	public float AggroMoveSpeed;
	protected float MovementSpeed_Store;

	protected bool SeePlayer;
	protected bool Alert;
	//These are the stats each enemy will modify the logic with

	protected GameObject Player;
	public Collider2D Damager;
	protected GameObject ThisObject;
	protected Rigidbody2D ThisRB;

	//This is the trigger for dropped enemies and the amount of dropped enemies
	//Aggro Timers will make the enemies moving in a time-based mode

	public GameObject ScoreObject;
	public int NumberOfDrops;
	GameObject Clone;
	public float IdleTimer;
	protected float IdleTimer_Store;
	protected bool IsRecovering;
	protected bool IsAttacked;
	protected bool IsCountered;
	protected bool IsStillAggro;
	protected float RecoveryTime;
	public float RecoveryTime_Store;
	protected float CounterTime;
	public float CounterTime_Store;
	protected float AggroTimer;
	public float AggroTimer_Store; 
	protected float StillAggro;
	public float StillAggro_Store; 
	protected GameObject Camera;
	public bool StartAggro;
	public AudioClip [] EnemySFX;

	void Start()
	{
		IdleTimer_Store = IdleTimer;
		AggroTimer = 0;
		CounterTime = 0; 
		RecoveryTime = 0;
		MovementSpeed_Store = MovementSpeed;
		Player = GameObject.FindGameObjectWithTag("Player");
		// Start stops at the first missing Player, Animator, ScoreObject or scene camera, so
		// StartAggro only raises the speed once all of them were found.
		if (Player == null) 
		{
			return;
		}
		if (ThisObject == null) 
		{
			ThisObject = gameObject;
		}
		Anim = GetComponent <Animator> ();
		if (Anim == null) 
		{
			return;
		}
		if (ThisRB == null) 
		{
			ThisRB = GetComponent<Rigidbody2D>();
		}
		if (ScoreObject == null) 
		{
			return;
		}
		Camera = GameObject.FindGameObjectWithTag("SceneCam");
		if(Camera == null)
		{
			return;
		}
		if (StartAggro == true) 
		{
			MovementSpeed = AggroMoveSpeed;
		}
	}
	public virtual void Update()
	{
		CastLogic();
		StatusCheck();
		StateController();
		// Countered and Recovering return before IsStateChanging, so StateIsChanged and facing are
		// not updated and velocity is left to the knockback already applied.
		switch (CurrentState)
		{
			default:
				Idle();
				break;
		case EnemyStates.Death:
				Death();
			break;
		case EnemyStates.Idle:
				Idle();
			break;
		case EnemyStates.Aggro:
				TrackPlayer();
			break;
		case EnemyStates.Countered:
			return;
		case EnemyStates.Recovering:
			
			return;
		}


		IsStateChanging();
		ThisRB.velocity = new Vector2(MovementSpeed, ThisRB.velocity.y);
		DirectionCheck ();
	}

	void IsStateChanging()
	{
		if (PreviousState != CurrentState)
		{
			StateIsChanged = true;
			PreviousState = CurrentState;
		}
		else if (PreviousState == CurrentState)
		{
			StateIsChanged = false;
		}
	}

	protected virtual void StateController()
	{
		if(Health <= 0)
		{
			CurrentState = EnemyStates.Death;
		}
		else if(IsCountered)
		{
			CurrentState = EnemyStates.Countered;
		}
		else if(IsRecovering)
		{
			CurrentState = EnemyStates.Recovering;
		}
		else if(IsStillAggro)
		{
			Anim.SetBool("Aggro", true);
			CurrentState = EnemyStates.Aggro;
		}
		else
		{
			Anim.SetBool("Aggro", false);
			CurrentState = EnemyStates.Idle;
		}

	}

	void StatusCheck()
	{

		// Each flag below is true only while its countdown is above zero; the countdowns are
		// refilled elsewhere and only decremented here.
		if(IdleTimer >= 0)
		{
			IdleTimer -= Time.deltaTime;
		}

		if(RecoveryTime <= 0)
		{
			IsRecovering = false;
		}
		else
		{
			RecoveryTime -= Time.deltaTime;
			IsRecovering = true;
		}
		if(CounterTime <= 0)
		{
			IsCountered = false;
			Damager.enabled = true;
		}

		else
		{
			CounterTime -= Time.deltaTime;
			IsCountered = true;
			Damager.enabled = false;
		}

		if (StillAggro <= 0)
		{
			IsStillAggro = false;
			// Clearing Alert when aggro runs out lets the next sighting raise MovementSpeed to
			// AggroMoveSpeed again in Alerted.
			Alert = false;
		}
		else
		{
			StillAggro -= Time.deltaTime;
			IsStillAggro = true;
		}
	}

	void DirectionCheck()
	{
		// Flips the sprite when its facing disagrees with the sign of MovementSpeed, e.g. scale x
		// 1 with speed -2 becomes scale x -1; a speed of zero never flips.
		if(transform.localScale.x > 0 && MovementSpeed < 0 || transform.localScale.x < 0 && MovementSpeed > 0)
		{
			transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
		}
	}

	void Death()
	{
		for(int x=0; x < NumberOfDrops; x++)
		{
			Clone = Instantiate(ScoreObject, transform.position, transform.rotation);
			// Random.Range with ints excludes the upper bound, so each drop gets an impulse of -8
			// to 7 sideways and -20 to 19 vertically.
			Clone.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-8,8),Random.Range(-20,20)), ForceMode2D.Impulse);

		}
		Destroy (ThisObject);

	}
	protected void GetDamaged()
	{
		//SFX Part
		Sound_Bank.PlayMusic (EnemySFX[0], 0.3f);
		Instantiate (Particle, transform.position, transform.rotation);
		Health -= 1;
		Camera.SendMessage ("StartShake", 0.1f);
	}
	protected virtual void Alerted()
	{
		// IsStillAggro still holds last frame's value when CastLogic calls this, so the first
		// sighting switches to aggro speed once and later sightings only refresh the countdown.
		if (!IsStillAggro && !Alert)
		{
			MovementSpeed = AggroMoveSpeed;
			Alert = true;
		}
	}
	protected virtual void CastLogic()
	{}
	protected virtual void Idle()
	{}
	protected virtual void TrackPlayer ()
	{}
	protected virtual void Attacked()
	{
		GetDamaged();
		StillAggro = StillAggro_Store;
		Alerted ();
	}
	protected virtual void Countered()
	{
		if (!IsCountered)
		{
			Sound_Bank.PlayMusic (EnemySFX[1], 1f);
			StartCoroutine(WaitforHitstun());
		}
	}
	protected virtual IEnumerator WaitforHitstun()
	{
		return null;
	}
}
