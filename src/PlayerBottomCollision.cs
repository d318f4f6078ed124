/*
 * Acts as the player's feet sensor. Landing on a Platform, Wall or BasePlatform resets the jump
 * counter, marks the player grounded and, after JustGroundedDuration, plays Idle unless
 * Player_Anim reports an attack or counter. While the sensor stays on a Platform it keeps
 * PlayerMovement.IsAtPlatform true.
 */
using UnityEngine;

public class PlayerBottomCollision : MonoBehaviour
{
    private GameObject Player;
    private Animator playerAnim;
    public float JustGroundedDuration = 0.1f;
    private float JustGroundedTimer;
    private bool justGrounded = false;

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        playerAnim = Player.GetComponent<Animator>();
    }

    void Update()
    {
        if(justGrounded == true)
        {
            JustGroundedTimer += Time.deltaTime;

            // The timer restarts even when an attack or counter blocks the Idle, so each landing
            // waits its own delay.
            if(JustGroundedTimer >= JustGroundedDuration)
            {
                justGrounded = false;
                JustGroundedTimer = 0;

                // Attack and Counter are the timed flags Player_Anim keeps, so a landing during a
                // swing keeps the attack animation.
                if(playerAnim.GetComponent<Player_Anim>().Attack == false && playerAnim.GetComponent<Player_Anim>().Counter == false)
                {
                    Player_Anim.Anim.Play("Idle");
                }
            }


        }
       
    }

    private void OnTriggerEnter2D(Collider2D EnterCol)
    {

        // Touching a BasePlatform turns the player's main collider back on, both here and on every
        // stay frame.
        if(EnterCol.gameObject.tag == "BasePlatform")
        {
            Player.GetComponent<Collider2D>().enabled = true;
        }
        if (EnterCol.gameObject.tag == "Platform" || EnterCol.gameObject.tag == "Wall" || EnterCol.CompareTag("BasePlatform"))
        {
            justGrounded = true;

            Player.GetComponent<PlayerMovement>().SetJumpCounter(0);
            Player.GetComponent<PlayerMovement>().IsGrounded = true;
        }


       
    }

    private void OnTriggerStay2D(Collider2D StayCol)
    {

        if (StayCol.gameObject.tag == "BasePlatform")
        {
            Player.GetComponent<Collider2D>().enabled = true;
        }


        // Every staying collider rewrites the flag, so any non-Platform trigger in contact sets it
        // false.
        if (StayCol.gameObject.tag == "Platform" )
        {
            Player.GetComponent<PlayerMovement>().IsAtPlatform = true;
        }
        else
        {
            Player.GetComponent<PlayerMovement>().IsAtPlatform = false;
        }


    }




}
