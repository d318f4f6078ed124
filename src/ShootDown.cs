using UnityEngine;

public class ShootDown : MonoBehaviour
{
    private float Speed = 800f;
    Animator Anim;
    public AudioClip crashSound;


    void Start()
    {
        // Sets the velocity once, scaled by the fixed physics step, so the fall speed is the same
        // at any frame rate.
        GetComponent<Rigidbody2D>().velocity = transform.up * -Speed * Time.fixedDeltaTime;
        Anim = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D EnterCol)
    {
        if (EnterCol.CompareTag("BasePlatform"))
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            Anim.SetBool("Grounded", true);
            Sound_Bank.PlayMusic(crashSound);
            // The delay lets the grounded animation play before the object is removed.
            Destroy(gameObject, 0.3f);
        }
    }
}
