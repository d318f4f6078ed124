using UnityEngine;

/// <summary>
/// Base for bosses: after Init reports the fight started, runs AI, death and tag invulnerability
/// each frame.
/// </summary>
public abstract class Boss : MonoBehaviour
{
    protected float Health = 5; //Health is used when damaged
    protected float MaxHealth = 5; //Max health is how much health can it have max

    /// <summary>
    /// Death needs Life at or below 1 and Health at or below 0; subclasses handle lives and health
    /// refills.
    /// </summary>
    protected int Life = 2; //2 lives for all bosses, similar to enemies
    private bool IsAlive = true;
    protected Camera Bosscam;

    //Counter
    protected bool IsCountered = false; //Boss got counter
    protected float CounterDuration = 1.5f; //Paralyzed duration
    protected float CounterTimer = 0; //Timer

    protected Rigidbody2D rb; //Access the rigidbody component
    protected abstract bool Init(); //Starting the boss when player is in a certain position
    protected abstract void AILogic(); //Main logic of the boss
    protected abstract float PlayDeathAnim(); //Death animation of the boss

    protected GameObject PlayerGameObj; //The user, or player obviously
    protected Camera Cam; //The camera

    protected float Speed = 10f; //Enemy speed
    public AudioClip[] bossSound;
    protected bool dead = false; //Check if the boss is dead

    private float tagTimer; //Timer for tagging
    private float tagDuration = 1.5f; //Duration of the tagging

    protected virtual void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Relies on scene objects named "Player" and "Main Camera" and one tagged "SceneCam"; a
        // missing one leaves these null.
        PlayerGameObj = GameObject.Find("Player"); //Accessing the player object in scene
        Cam = GameObject.Find("Main Camera").GetComponent<Camera>(); //Accessing the main camera gameobject
        Bosscam = GameObject.FindGameObjectWithTag("SceneCam").GetComponent<Camera>(); //The boss camera that only exists on the boss scene.
    }

    private void Update()
    {
        // Nothing runs, including tag restore, until Init returns true.
        if (Init()) //Start executing the code when player range is in scene
        {
            AILogic(); //Logic of the boss
            CheckIfAlive(); //Check if the boss is alive
            Death(); //Once boss is dead
            CheckTag(); //Check this boss tag
        }
    }

    //This bool function determines if the boss is dead and took 2 hits to kill. (2 lives)
    protected bool CheckIfAlive()
    {
        // This branch runs every frame until a subclass sets dead; PlayDeathAnim's return value is
        // not used here.
        if(Life <= 1 && Health <= 0f && !dead) //If the boss health is 0 and boss is not in death
        {
            IsAlive = false;
            PlayDeathAnim(); //Play boss death animation
            gameObject.tag = "Untagged"; //Untag the boss so that the boss wont be attacked by player anymore
        }
        else
        {
            IsAlive = true;
        }

        return IsAlive;
    }


    //Boss death, set the velocity to 0 and raise the gravity so he will land perfectly
    private void Death()
    {
        if (dead)
        {
            rb.velocity = Vector3.zero;
            // Gravity 50 drops the body quickly; blinking is off and the sprite forced on, so the
            // corpse doesn't stay hidden.
            rb.gravityScale = 50f; //High falling speed

            GetComponent<BlinkingEffect_Enemy>().enabled = false; //Does not blink
            GetComponent<SpriteRenderer>().enabled = true; //Has sprite
        }
    }

    #region Interactions

    protected virtual void Countered() //Counter function
    {
        IsCountered = true; //Boss is countered

        // Knockback follows the player's facing: x scale below 0 pushes the boss to (-5, 8),
        // otherwise to (5, 8).
        if(PlayerGameObj.transform.localScale.x < 0) //Knockback
        {
            rb.velocity = new Vector2(-5, 8);
        }
        else
        {
            rb.velocity = new Vector2(5, 8);
        }
    }

    public bool GetIsCountered() //Return if boss is countered.
    {
        return IsCountered;
    }

    protected virtual void Attacked() //When bosses gets damage
    {
        Health -= 1; //Deduct health
        rb.velocity = new Vector2(0, 0); //Velocity back to 0
        Sound_Bank.PlayMusic(bossSound[2],0.3f);
        Vector3 screenPos = Cam.WorldToViewportPoint(transform.position); //World pos to screenpos

        // Dropping the "Boss" tag gives 1.5 s of invulnerability; CheckTag puts it back.
        gameObject.tag = "Untagged"; //When boss is being attack, it cant receive any more damage until the tagging is readded.

        // Knockback only while the boss is between 15% and 85% of the main camera's viewport
        // width, which stops it being pushed off screen.
        if (screenPos.x >= 0.15f && screenPos.x <= 0.85f) //Used when boss is still in view, the bosses will be pushed back a little
        {
            if (PlayerGameObj.transform.localScale.x < 0) //Knockback
            {
                rb.velocity = new Vector2(-5, 8);
            }
            else
            {
                rb.velocity = new Vector2(5, 8);
            }
        }

        Bosscam.SendMessage("StartShake", 0.2f); //Screen shake each time boss is attacked
    }

    //Untagged bosses cant be attacked for a while until this check is finished
    private void CheckTag()
    {
        // Runs only while not dead; the tag removed in CheckIfAlive stays off only once dead is
        // set.
        if (!dead && gameObject.tag != "Boss")
        {
            tagTimer += Time.deltaTime;

            if (tagTimer >= tagDuration)
            {
                tagTimer = 0;
                gameObject.tag = "Boss";
            }
        }
    }

    /// <summary>
    /// Subclasses call this; Update doesn't, so the 1.5 s paralysis only counts down if they do.
    /// </summary>
    protected virtual void CounteredInteraction()
    {
        //Boss is counter
        if (IsCountered)
        {
            CounterTimer += Time.deltaTime;

            if (CounterTimer >= CounterDuration)
            {
                CounterTimer = 0;
                IsCountered = false;
            }
        }
    }

    #endregion

    #region Getters
    public int GetLife()
    {
        return Life;
    }

    public float GetHealth()
    {
        return Health;
    }

    public float GetMaxHealth()
    {
        return MaxHealth;
    }
    #endregion
}
