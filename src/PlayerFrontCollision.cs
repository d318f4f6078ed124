/*
 * Acts as the player's front wall sensor. While it touches a Wall, the player is off platforms and
 * Left or Right is held, PlayerMovement.IsWallSliding is set. Each frame the slide then sets
 * vertical velocity to -4 and keeps horizontal speed.
 */
using UnityEngine;

public class PlayerFrontCollision : MonoBehaviour
{
    private GameObject Player;
    PlayerMovement PlayerScript;

    private float SlidingSpeed = 4f;
    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        PlayerScript = Player.GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        // WallJumping suspends the slide, so the jump's upward velocity is not overwritten.
        if(PlayerScript.IsWallSliding == true && PlayerScript.WallJumping == false)
        {
            Player.GetComponent<Rigidbody2D>().velocity = new Vector2(Player.GetComponent<Rigidbody2D>().velocity.x, -SlidingSpeed);
        }

    }

    private void OnTriggerEnter2D(Collider2D Col)
    {
        if(PlayerScript.IsAtPlatform == false && Col.gameObject.tag == "Wall" &&  (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow)))
        {
            PlayerScript.IsWallSliding = true;
        }
        else
        {
            PlayerScript.IsWallSliding = false;
        }
    }

    private void OnTriggerStay2D(Collider2D StayCol)
    {
        // The condition is checked again on every stay frame, so releasing the arrow key ends the
        // slide while still touching the wall.
        if (PlayerScript.IsAtPlatform == false && StayCol.gameObject.tag == "Wall" && (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow)))
        {
            PlayerScript.IsWallSliding = true;
        }
        else
        {
            PlayerScript.IsWallSliding = false;
        }
    }

    private void OnTriggerExit2D(Collider2D ExitCol)
    {
        if(ExitCol.gameObject.tag == "Wall")
        {
            PlayerScript.IsWallSliding = false;
        }
    }

}
