/*
 * Drives the player's Animator on each unpaused frame from input and movement state. X plays one
 * of three random attacks, C a counter and Space a jump or wall jump; otherwise the State integer
 * picks Idle, Running or WallSliding. Attack and Counter are public flags with timers that other
 * scripts read so they don't override these animations. Death and fall checks run after input, so
 * they can replace the clip input chose that frame. Anim is static, so other scripts play clips on
 * the last started instance.
 */
using UnityEngine;

public class Player_Anim : MonoBehaviour
{
    [HideInInspector]
    public static Animator Anim;
    public enum PlayerAnimation
    {
        Idle,
        Running,
        WallSliding
    }

    public static PlayerAnimation PlayerState;


    float DyingTimer;
    float DyingDuration = 1;

    SpriteRenderer TheRenderer;
    public Sprite DyingSprite;
    public Sprite JumpingUpSprite;

    public bool Attack;
    float AttackTimer;
    float AttackDuration = 0.3f;

    public bool Counter;
    float CounterTimer;
    float CounterDuration = 2f;
    Skills PlayerSkill;

    GameObject ThePlayer;

    public float JumpUpDuration = 1f;

    public static bool AnimActive = true;

    int AtkType = 1;

    void Start()
    {
        Anim = GetComponent<Animator>();
        TheRenderer = GetComponent<SpriteRenderer>();
        ThePlayer = GameObject.FindGameObjectWithTag("Player");
        PlayerSkill = GetComponent<Skills>();
    }


    void Update()
    {

        // While paused nothing here runs, so the attack, counter and dying timers hold their
        // values.
        if(GameManager.Paused == false)
        {
            AnimationController();

            DeathAnimation();

            JumpAnimation();

            CheckAtkOrCounterAnim();
        }
        
    }

    void CheckAtkOrCounterAnim()
    {
        // An attack lasts 0.3 s and a counter 2 s of unpaused time before the flags clear.
        if (Attack == true)
        {
            AttackTimer += Time.deltaTime;

            if (AttackTimer >= AttackDuration)
            {
                AttackTimer = 0;
                Attack = false;
            }
        }

        if (Counter == true)
        {
            CounterTimer += Time.deltaTime;

            if (CounterTimer >= CounterDuration)
            {
                CounterTimer = 0;
                Counter = false;
            }
        }
    }

    void AnimationController()
    {
        if (Input.GetKeyDown(KeyCode.X) && PlayerSkill.usingSkill == false)
        {
            Attack = true;

            // Random.Range with int bounds excludes the maximum, so AtkType is 1, 2 or 3.
            AtkType = Random.Range(1, 4);

            if (AtkType == 1)
            {
                Anim.Play("Attack");
            }
            else if(AtkType == 2)
            {
                Anim.Play("UpperCut");
            }
            else if (AtkType == 3)
            {
                Anim.Play("GroundSmash");
            }

        }
        else if (Input.GetKeyDown(KeyCode.C) && PlayerSkill.usingSkill == false)
        {
            // A second C press during the 2 s counter window does nothing.
            if(Counter == false)
            {
                Counter = true;
                Anim.Play("Counter");
            }

        }
        else if (!Input.GetKey(KeyCode.DownArrow) && Input.GetKeyDown(KeyCode.Space) && Attack == false && Counter == false && ThePlayer.GetComponent<PlayerMovement>().IsWallSliding == false && PlayerSkill.usingSkill == false)
        {
            // Jump plays only when Down is not held and the player is rising or level, such as
            // velocity.y of 0 on the ground.
            if (ThePlayer.GetComponent<Rigidbody2D>().velocity.y >= 0)
            {
                Anim.Play("JumpUp");
            }
        }

        else if (Input.GetKeyDown(KeyCode.Space) && Attack == false && Counter == false && ThePlayer.GetComponent<PlayerMovement>().IsWallSliding == true && PlayerSkill.usingSkill == false)
        {
            Anim.Play("WallJump");
        }

        else 
        {
            if (ThePlayer.GetComponent<PlayerMovement>().IsWallSliding == true)
            {
                // The State values follow the enum order: Idle 0, Running 1, WallSliding 2.
                Anim.SetInteger("State", (int)PlayerAnimation.WallSliding);
            }
            else if (Input.GetKey(KeyCode.RightArrow) && ThePlayer.GetComponent<PlayerMovement>().IsWallSliding == false)
            {
                Anim.SetInteger("State", (int)PlayerAnimation.Running);
            }
            else if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                Anim.SetInteger("State", (int)PlayerAnimation.Idle);
            }

            else if (Input.GetKey(KeyCode.LeftArrow) && ThePlayer.GetComponent<PlayerMovement>().IsWallSliding == false)
            {
                Anim.SetInteger("State", (int)PlayerAnimation.Running);
            }
            else if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                Anim.SetInteger("State", (int)PlayerAnimation.Idle);
            }


            else if (Attack == false && Counter == false)
            {
                // Idle is set only when no attack or counter is running, so those clips are not
                // cut short.
                Anim.SetInteger("State", (int)PlayerAnimation.Idle);


            }

        }








    }

    void DeathAnimation()
    {
        if (Player.GetLife() <= 0)
        {

            // Once life is zero or below, Death is requested and blinking is kept off every frame;
            // after 1 s the Animator is disabled and DyingSprite remains.
            DyingTimer += Time.deltaTime;

            if(DyingTimer >= DyingDuration)
            {
                Anim.enabled = false;
                TheRenderer.sprite = DyingSprite;
            }

            gameObject.GetComponent<BlinkingEffect_Player>().enabled = false;
            GetComponent<SpriteRenderer>().enabled = true;
            Anim.Play("Death");
        }
    }

    void JumpAnimation()
    {
        // Falling faster than 5 units/s switches to the fall animation unless sliding, attacking,
        // countering or dead.
        if (ThePlayer.GetComponent<Rigidbody2D>().velocity.y < -5 && ThePlayer.GetComponent<PlayerMovement>().IsWallSliding == false && Attack == false && Counter == false && Player.GetLife() > 0)
        {
            Anim.Play("JumpDown");
        }
    }
}
