/*
 * Ground walker that shoots while pursuing: after each cooldown it plays a wind-up of ShootLag
 * seconds, then fires a projectile along its facing and hops back from the recoil. A countered
 * projectile that hits it calls CounteredByProjectile, which starts the same hitstun as a counter
 * but also spawns Particle_Counter.
 */
using UnityEngine;
using System.Collections;

public class Shooting_Enemy_Forest_AI : Ground_Enemy_AI
{
	public GameObject Particle_Counter;
	public GameObject Projectile;
	protected GameObject Projectile_Clone;
	public float Shoot_Cooldown_Store;
	protected float Shoot_Cooldown;
	protected float Projectile_Speed = 20;
	protected float ShootLag = 0.25f;
	protected float ShootLag_Store = 0.25f;
	private bool ProjectileCounter;
	public AudioClip Sound;
	protected override void TrackPlayer()
	{
		base.TrackPlayer ();
		if(Shoot_Cooldown <= 0)
		{
		  if(ShootLag <= 0)
		  {
			Projectile_Clone = Instantiate (Projectile, transform.position, transform.rotation);
			// GetRelativeVector turns the rightward speed of 20 by the projectile's rotation but
			// ignores scale, so the vector is negated when this enemy faces left.
			Vector2 ShootingVector = Projectile_Clone.GetComponent<Rigidbody2D>().GetRelativeVector(Vector2.right * Projectile_Speed);
				if(transform.localScale.x > 0)
				{
					Projectile_Clone.GetComponent<Rigidbody2D>().velocity = ShootingVector;
				}
				else
				{
					Projectile_Clone.GetComponent<Rigidbody2D>().velocity = -ShootingVector;
				}
			ShootLag = ShootLag_Store;
			Shoot_Cooldown = Shoot_Cooldown_Store;
			// Relative force gives a small backward and upward hop as recoil, backward by this enemy's
			// facing, since negative scale does not turn the force.
			ThisRB.AddRelativeForce(new Vector2(transform.localScale.x > 0 ? -300 : 300, 300));
		  }
	      else if(ShootLag >= 0)
		  {
			ShootLag -= Time.deltaTime;
			Anim.SetTrigger ("Shoot");
		  }
		}
		if(Shoot_Cooldown > 0)
		{
			Anim.SetTrigger("Not Shooting");
		  Shoot_Cooldown -= Time.deltaTime;
		}
	}

	void CounteredByProjectile()
	{
		if(!IsCountered)
		{
			ProjectileCounter = true;
			StartCoroutine(WaitforHitstun());
		}
	}
	protected override IEnumerator WaitforHitstun()
	{
		CounterTime = CounterTime_Store;
		ThisRB.constraints = RigidbodyConstraints2D.FreezeAll;
		//Adding just more delayer to enemy animation. And adding more delayer to counter
		GetComponent<Animator>().enabled = false;
		yield return new WaitForSecondsRealtime(0.1f);
		if (ProjectileCounter == true) 
		{
				Instantiate (Particle_Counter, transform.position, transform.rotation);
		}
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
		ProjectileCounter = false;

	}
}
