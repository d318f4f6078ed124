using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counter move: a key press opens a short window where CounterCollider is on, and starts a
/// cooldown that also owns one icon in the shared Skills icon list.
/// </summary>
public class Player_Counter : MonoBehaviour
{
    public Collider2D CounterCollider; //The collider used on countering
    public float Counter_Cooldown_Store; //Store the timer of the counter cooldown

    public float Counter_Uptime_Store; //Total uptime of the counter collider

    public GameObject CounterCD; //The prefab of the counter cooldown icon

    private GameObject theCounterCD; //The instantiated counter cooldown icon

    private bool IsCooldown = false; //For checking if the cooldown icon has been instantiated
    private bool IsCountering = false; //Is player countering currently?

    private float Counter_Cooldown; //For timing the cooldown of countering
    private float Counter_Uptime; //The total uptime of the collider

    private Skills PlayerSkill;

    public AudioClip missCounterSound;

    // Start is called before the first frame update
    void Start()
    {
        CounterCollider.enabled = false;

        Counter_Cooldown = 0f;
        Counter_Uptime = Counter_Uptime_Store;

        PlayerSkill = GetComponent<Skills>(); //Getting the Skill script from the player
    }

    // Update is called once per frame
    void Update()
    {
        Counter();
    }

    //Activate the counter trigger and play audio
    private void Counter()
    {
        // Blocked while any skill from Skills is running, so a counter never overlaps a dash, heal
        // or crush.
        if(Input.GetKeyDown(KeyCode.C) && Counter_Cooldown <= 0f && !PlayerSkill.usingSkill) //If player press c and not on cooldown and not using any skills
        {
            //Plays a sound
            Sound_Bank.PlayMusic(missCounterSound, 1f);

            //Set iscountering to true and store the set value to the timers
            IsCountering = true;
            // Both timers restart together, so the collider window is measured from the same press
            // as the cooldown.
            Counter_Cooldown = Counter_Cooldown_Store;
            Counter_Uptime = Counter_Uptime_Store;
        }

        if(IsCountering) //If true
        {
            if(Counter_Uptime > 0f) //Timer for uptime of the collider
            {
                // IsCooldown is only cleared when the cooldown runs out, so a counter inside its
                // own window never adds a second icon.
                if (!IsCooldown) //So counter effect happens only once. (When Iscooldown is false)
                {
                    IsCooldown = true; //Set it to true so that this code wont execute again till the uptime of the collider is finished

                    // Same 2.5 offset above the player as the icons Skills lays out, so the icon
                    // sits in the row before the first layout pass.
                    theCounterCD = Instantiate(CounterCD, new Vector3(transform.position.x, transform.position.y + 2.5f, transform.position.z), Quaternion.identity); //Instantiate the prefab
                    theCounterCD.transform.localScale = new Vector3(4f,4f); //Resizing
                    // amountOfCd and listOfCd are static and shared with Skills; every add here
                    // is undone in the cooldown-expired branch below.
                    Skills.amountOfCd++; //Inc the value of icon one
                    Skills.listOfCd.Add(theCounterCD); //Add it into the list
                }

                Counter_Uptime -= Time.deltaTime; //Reduce counter uptime
                CounterCollider.enabled = true; //Activate collider
            }
            else //Ending
            {
                CounterCollider.enabled = false;
                IsCountering = false;
            }
        }

        // The icon follows the player every frame until it is destroyed; a destroyed icon compares
        // equal to null, so this stops by itself.
        if(theCounterCD != null) //Updating the CD icons constantly
        {
            theCounterCD.transform.position = new Vector3(transform.position.x, transform.position.y + 2.5f, transform.position.z); //The position of the Cooldown icons
        }
        
        // The icon is removed once, on the first frame after its cooldown runs out.
        if (Counter_Cooldown >= 0f) //Timer
        {
            Counter_Cooldown -= Time.deltaTime;
        }
        else if (IsCooldown) //After counter timer is finished, remove the cd ui
        {
            IsCooldown = false;
            Skills.amountOfCd--;
            Skills.listOfCd.Remove(theCounterCD);
            Destroy(theCounterCD);
        }
    }

    //Return if the counter is on cooldown
    public bool GetIsCooldown()
    {
        // True from the first frame of a counter until its cooldown expires, not just while the
        // collider is on.
        return IsCooldown;
    }

}
