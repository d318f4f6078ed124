/*
 * Applies contact damage to the player. Touching an Enemy, or the Boss while it is not countered,
 * costs one life, starts blinking and launches the player back, and for 1.5 s after that further
 * hits deal no damage. Knockback and the invulnerability window are bool flags whose timers
 * advance only when KnockBackStatus is called. Something must call it every frame for them to
 * expire.
 */
using UnityEngine;

public class DamageCollider : MonoBehaviour
{
    float KnockbackDuration = 0.3f;
    float KnockbackInvulDuration = 1.5f;
    float KnockbackTimer;
    float KnockbackInvulTimer;

    public bool Knockback;
    bool KnockbackInvul;

    Rigidbody2D rb2d;

    GameObject TheBoss;

    private void Start()
    {
        rb2d = GameObject.Find("Player").GetComponent<Rigidbody2D>();
        TheBoss = GameObject.Find("Boss");
    }

    /// <summary>
    /// Each flag clears once its timer reaches its duration, so Knockback ends after 0.3 s of
    /// accumulated deltaTime and invulnerability after 1.5 s; the timers then restart from zero.
    /// </summary>
    public void KnockBackStatus()
    {
        if(Knockback == true)
        {
            KnockbackTimer += Time.deltaTime;
        }


        if (KnockbackTimer >= KnockbackDuration)
        {
            KnockbackTimer = 0;
            Knockback = false;
        }


        if (KnockbackInvul == true)
        {
            KnockbackInvulTimer += Time.deltaTime;
        }


        if (KnockbackInvulTimer >= KnockbackInvulDuration)
        {
            KnockbackInvulTimer = 0;
            KnockbackInvul = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D EnterCol)
    {
        if (EnterCol.CompareTag("Enemy") || EnterCol.CompareTag("Boss"))
        {
            transform.root.GetComponent<PlayerMovement>().enabled = true;
            transform.root.GetComponent<Player_Anim>().enabled = true;
        }

        if (EnterCol.CompareTag("Enemy"))
        {
            GetComponent<BlinkingEffect>().enabled = true;

            if (KnockbackInvul == false)
            {
                Player.DecreaseLife();
                StartKnockback(EnterCol);
            }
        }

        if (EnterCol.CompareTag("Boss"))
        {
            // A countered boss deals no damage; instead blinking stops and the player sprite is
            // forced visible.
            if (TheBoss.GetComponent<Boss_Forest>().GetIsCountered() == false)
            {
                GetComponent<BlinkingEffect>().enabled = true;

                if (KnockbackInvul == false)
                {
                    Player.DecreaseLife();
                    StartKnockback(EnterCol);
                }
            }
            else
            {
                GetComponent<BlinkingEffect_Player>().enabled = false;
                transform.root.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    private void StartKnockback(Collider2D EnterCol)
    {
            KnockbackInvul = true;
            Knockback = true;
            rb2d.velocity = new Vector2(0, 0);
        
            // The push goes against the attacker's facing: a positive x scale gives velocity (-15,
            // 12), otherwise (15, 12).
            if (EnterCol.transform.localScale.x > 0)
            {
                rb2d.velocity = new Vector2(-15, 12);
            }
            else
            {
                rb2d.velocity = new Vector2(15, 12);
            }
    }
}
