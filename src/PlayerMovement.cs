using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Runs in LateUpdate so its velocity writes come after other scripts' Update changes in the same
/// frame.
/// </summary>
public class PlayerMovement : MonoBehaviour {

	//Declared variables
	private float Speed = 10f;
	public int JumpPower = 1700;

	//Private variables
	private bool facingRight = true;

	//Wall jumping and wall climbing variables

	[HideInInspector] public bool IsWallSliding = false; //For checking if the player is touched the wall
	[HideInInspector] public bool WallJumping = false; //For checking if the player is processing the jump of the wall
    private bool JumpingDown = false; //For checking if the player is jumping down a platform
    [HideInInspector] public int maxJumpCounter = 2; //Player can only double jump
	private float moveX;
	private int jumpCounter;
	private float MaxDistance = 1f; //Max distance of the jump from the wall
	private float distance = 0.3f; //The distance push from the wall
	private float counter;
	private bool Grounded = true;
	private bool AtPlatform = false;

	//Component storing
    private Rigidbody2D rb2d;
	public Sprite WallSlideSprite;

	//Damage collider
	public GameObject DamageCol;

	private DamageCollider DamageColScript;

	// Use this for initialization
	void Start () {
		rb2d = GetComponent<Rigidbody2D> ();
		DamageColScript = DamageCol.GetComponent<DamageCollider> ();
    }

	// Update is called once per frame
	void LateUpdate () {

		// Movement input is skipped during knockback, pause or at zero life or below, but the knockback
		// status still advances every frame.
		if (!DamageColScript.Knockback && !GameManager.Paused && Player.GetLife() > 0) //If player is not in a knockback state, execute player movement
        {
			PlayerMove ();
		}

		DamageColScript.KnockBackStatus (); //Update its knockback status
	}

    //Basic player controls and wall climbing
    private void PlayerMove()
	{
		// Input is ignored during a wall jump so WallPush alone sets the horizontal motion.
		if (Input.GetKey (KeyCode.RightArrow) && !WallJumping) //If player gotta be moving to the right
		{
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (Speed, gameObject.GetComponent<Rigidbody2D> ().velocity.y);

			if (!facingRight)
			{
				FlipPlayer ();
			}
		}
		else if (Input.GetKey (KeyCode.LeftArrow) && !WallJumping) //Else if the player gotta be moving to the left
		{
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (-Speed, gameObject.GetComponent<Rigidbody2D> ().velocity.y);

			if (facingRight)
			{
				FlipPlayer ();
			}
		}

		// Gravity 4 during the push gives the wall jump more air time than the normal scale of 10.
		if (WallJumping) //When jumping from the wall, lower the gravityscale
		{
			rb2d.gravityScale = 4f;
			WallPush ();
		}
		else //When not jumping from the wall
		{
			rb2d.gravityScale = 10f;
		}

		// Space with Down held always takes this branch, so it never triggers a jump even when not
		// on a platform.
		if(Input.GetKey(KeyCode.Space) && Input.GetKey(KeyCode.DownArrow)) //Checking if the player is jumping down a platform, if yes, deactivate collider so player can phase through the platform
        {
			if (AtPlatform)
			{
				SetJumpDown(true);
				// The player's own collider is switched off to fall through; something outside
				// this class must turn it back on.
				GetComponent<Collider2D>().enabled = false;
			}
		}
		else if(Input.GetKeyDown(KeyCode.Space)) //If player press space
        {
			// Grounded is cleared on every Space press, even when no jump happens because the jump
			// limit is used up.
			Grounded = false;

			if (!JumpingDown) //Cant double jump if he is going down
			{
				if (!IsWallSliding) //Player jump normally
				{
					// With maxJumpCounter 2, the third press in the air does nothing until
					// SetJumpCounter resets the count.
					if (jumpCounter < maxJumpCounter)
					{
						jumpCounter++;
                        Jump ();
					}
				}
				else if(IsWallSliding) //Wall jump when touching the wall
				{
					// Wall jumps do not use up jumpCounter.
					WallJumping = true;
					Jump ();
				}
			}
		}
	}

    #region Getters and Setters
	public bool IsGrounded
    {
		get { return Grounded; }

		set { Grounded = value; }
    }

	public bool IsAtPlatform
    {
		get { return AtPlatform; }

		set { AtPlatform = value; }
    }

	public bool GetJumpDown (){
		return JumpingDown;
	}

	public void SetJumpDown (bool IsJumpingDown){
		JumpingDown = IsJumpingDown;
	}
    #endregion

    //Player jump
    private void Jump ()
	{
        // Zeroing velocity first makes every jump the same height, whatever the fall speed.
        rb2d.velocity = Vector2.zero;

        if (WallJumping) //When the player is jumping from a wall
		{
			IsWallSliding = false; //Set wallsliding to false

            //Adding a higher jump power than normal
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * (JumpPower + 300)); 
		}
		else //Player jump normally
		{
			GetComponent<Rigidbody2D> ().AddForce (Vector2.up * JumpPower);
		}
	}

    //Wall jumping push system
    private void WallPush ()
	{
		// Pushes away from the wall the player faces: 0.3 per frame, with counter going up by 0.1
		// and reaching MaxDistance 1 after about 10 frames, about 3 units in all.
		if (facingRight) //Every time the player jump from the wall, it will  push the player forward and upwards
		{
			//This will move the player to the opposite direction
			gameObject.transform.Translate (-distance, 0, 0);

			//Alert that player has finished pushing the character
			counter += 0.1f;

			if (counter >= MaxDistance)
			{
				WallJumping = false;
				counter = 0;
			}
		}
		else
		{
			//This will move the player to the opposite direction
			gameObject.transform.Translate (distance, 0, 0);

			//Alert that player has finished pushing the character
			counter += 0.1f;

			if (counter >= MaxDistance)
			{
				WallJumping = false;
				counter = 0;
			}
		}
	}

    public void SetJumpCounter (int counter)
    {
        jumpCounter = counter;
    }

    //Flip player facing directions
    private void FlipPlayer ()
	{
		facingRight = !facingRight;
        Vector3 scaler = gameObject.transform.localScale;
        // Flipping the sign of the x scale mirrors the sprite and every child, including attack
        // colliders.
        scaler.x *= -1;
        transform.localScale = scaler;
	}

	//Return value of facing direction
	public bool GetFacingDirection ()
	{
		return facingRight;
	}

	//Check for tags, such as slow traps
	protected void OnTriggerStay2D (Collider2D collision)
	{
		if (collision.CompareTag ("SlowTrap"))
		{
			// Speed stays at 2.5 until the exit callback restores 10, so overlapping slow traps
			// reset as soon as one is left.
			Speed = 2.5f;
		}
	}

	//Check for tags, such as slow traps
	protected void OnTriggerExit2D (Collider2D collision)
	{
		if (collision.CompareTag ("SlowTrap"))
		{
			Speed = 10;
		}
	}
}
