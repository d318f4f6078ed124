/*
 * Spawns the player's attack hitbox. Pressing X while no attack is active and no skill is in use
 * plays the miss sound and creates an enabled copy of AttackCollider parented to this object.
 * AttackTimer counts down from AttackCooldown; when it runs out the copy is destroyed and another
 * attack can start.
 */
using UnityEngine;

public class Player_Attack : MonoBehaviour
{
    public GameObject AttackCollider;
    public bool IsAttacking;
    public float AttackCooldown;
    float AttackTimer;

    GameObject Clone;
    Vector2 colliderorigin;

    Skills PlayerSkill;

    public AudioClip missAttackSound;


    private void Start()
    {
        // The template's collider stays off, so only spawned copies can hit.
        AttackCollider.GetComponent<Collider2D>().enabled = false;
        PlayerSkill = GetComponent<Skills>();
    }

    void Update()
    {
        Attack();
    }


    private void Attack()
    {
        if (Input.GetKeyDown(KeyCode.X) && IsAttacking == false && PlayerSkill.usingSkill == false)
        {
            IsAttacking = true;
            Sound_Bank.PlayMusic(missAttackSound, 1f);
            AttackTimer = AttackCooldown;

            Clone = Instantiate(AttackCollider, gameObject.transform);
            Clone.GetComponent<Collider2D>().enabled = true;

        }

        if (IsAttacking == true)
        {
            if (AttackTimer > 0)
            {
                AttackTimer -= Time.deltaTime;
            }
            else
            {
                IsAttacking = false;
                Destroy(Clone);

            }
        }


    }

}
