/*
 * Scripts the player's automatic walk into and out of a stage. On start it disables every listed
 * script and the bottom collider. Each frame it then walks right at speed 10 with the running
 * animation for 1.8 seconds, after which it re-enables them and marks the object playable.
 * Touching a StageFlag trigger sets Out; 0.3 seconds later Moveout disables the scripts and
 * collider again and walks right every frame from then on.
 */
using UnityEngine;

public class WalkIn_WalkOut : MonoBehaviour
{
    //Private variables
    private Animator Anim;
    private float NonPlayableTime = 1.8f;
    private float Seconds = 0.3f;
    private bool Out;

    //Public
    public MonoBehaviour[] Scripts; //Store scripts here to disable or enable
    public GameObject BottomCollider;
    public bool Playable;

    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponent<Animator>();

        for (int x = 0;x < Scripts.Length; x++)
        {
            Scripts[x].enabled = false;
        }

        BottomCollider.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //Walking out condition
        Moveout();

        if (!Playable)
        {
            if (NonPlayableTime > 0)
            {
                BottomCollider.SetActive(false);
                // The running state is the walk used for both entry and exit.
                Anim.SetInteger("State", (int)Player_Anim.PlayerAnimation.Running);
                NonPlayableTime -= Time.deltaTime;
                // Keeps the current vertical velocity so gravity still applies while the walk is
                // forced rightward.
                GetComponent<Rigidbody2D>().velocity = new Vector2(10, gameObject.GetComponent<Rigidbody2D>().velocity.y);

                if(transform.localScale.x < 0)
                {
                    // Turns the sprite to face right, also setting the y scale to 1.
                    transform.localScale = new Vector2(transform.localScale.x * -1, 1);
                }

            }
            else
            {
                for (int x = 0; x < Scripts.Length; x++)
                {
                    Scripts[x].enabled = true;
                }

                BottomCollider.SetActive(true);
                // Playable stops the entry countdown from running again.
                Playable = true;
            }
        }
        else
        {
            return;
        }
    }

    //Trigger the walk out at the stage flag
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("StageFlag"))
        {
            Out = true;
        }
    }

    private void Moveout()
    {
        if (Out)
        {
            // Out is never reset here, so after 0.3 seconds the exit block reruns every frame.
            Seconds -= Time.deltaTime;

            if (Seconds <= 0)
            {
                for (int x = 0; x < Scripts.Length; x++)
                {
                    Scripts[x].enabled = false;
                }

                BottomCollider.SetActive(false);

                if (transform.localScale.x < 0)
                {
                    transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
                }

                Anim.SetInteger("State", (int)Player_Anim.PlayerAnimation.Running);

                GetComponent<Rigidbody2D>().velocity = new Vector2(10, gameObject.GetComponent<Rigidbody2D>().velocity.y);
            }
        }
    }
}
