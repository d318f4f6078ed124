using UnityEngine;

public class ShootDown : MonoBehaviour
{
    private float Speed = 800f;
    Animator Anim;
    public AudioClip crashSound;


    void Start()
    {
        // Sets the velocity once, scaled by the first frame's deltaTime, so the fall speed depends
        // on the frame rate at spawn.
        GetComponent<Rigidbody2D>().velocity = transform.up * -Speed * Time.deltaTime;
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
