using UnityEngine;

public class SpikeFall : MonoBehaviour
{
    private float Speed = 800f;
    public GameObject Bosscam;
    Animator Anim;
    public AudioClip crashSound;

    // Start is called before the first frame update
    void Start()
    {
        // Scaled by the fixed physics step, so the speed is the same at any frame rate.
        GetComponent<Rigidbody2D>().velocity = transform.up * -Speed * Time.fixedDeltaTime;
        // Uses the main camera so impacts can shake it. StartShake ignores the duration it is
        // given.
        Bosscam = GameObject.Find("Main Camera");
        Anim = GetComponent<Animator>();


    }

    void OnTriggerEnter2D(Collider2D EnterCol)
    {
        // Unlike shots, spikes also stop on ordinary platforms.
        if (EnterCol.CompareTag("Platform") || EnterCol.CompareTag("BasePlatform"))
        {
            Bosscam.SendMessage("StartShake", 0.2f);
            GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            Anim.SetBool("Grounded", true);
            Sound_Bank.PlayMusic(crashSound);
            Destroy(gameObject, 0.3f);
        }
    }
}
