/*
 * A projectile that removes itself after one second or on touching the player. Once countered, its
 * velocity is reversed and its lifetime restored, and if it then reaches an enemy it sends
 * CounteredByProjectile up that enemy's hierarchy before vanishing.
 */
using UnityEngine;

public class Projectile_Behaviour : MonoBehaviour {

	private float ProjectileLifeSpan = 1;
	private bool IsCountered;
	public AudioClip Sound;

	void Update () 
	{
		ProjectileLifeSpan -= Time.deltaTime;
		if (ProjectileLifeSpan < 0) {
			Destroy (gameObject);
		}
	}

	void Countered()
	{
		if (!IsCountered)
		{
			Sound_Bank.PlayMusic (Sound, 1f);
			IsCountered = true;
			ProjectileLifeSpan = 1;
			GetComponent<Rigidbody2D> ().velocity *= -1;
		}
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.CompareTag("Player") && !IsCountered)
		{
			Destroy (gameObject);
		}
		if(collision.CompareTag("Enemy") && IsCountered)
		{
			Sound_Bank.PlayMusic (Sound, 1f);
			collision.SendMessageUpwards("CounteredByProjectile");
			Destroy (gameObject);
		}
	}
}
