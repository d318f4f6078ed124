/*
 * A collectible soul starts a 0.35-second countdown once a "GetItem" trigger touches it; when the
 * countdown is negative and that trigger still overlaps, it adds Value to the stored "SoulCount",
 * plays its sound and destroys itself.
 */
using UnityEngine;

public class Soul_Behaviour : MonoBehaviour
{
    private bool Collecting;
    public int Value;
    public AudioClip sound;
    private float timer = 0.35f;

    // Update is called once per frame
    void Update()
    {
        // The countdown only runs while time scale is exactly 1, so it stops during a pause or
        // slow motion.
        if (Collecting && Time.timeScale == 1)
        {
            timer -= Time.deltaTime;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("GetItem"))
        {
            Collecting = true;
            if (timer < 0)
            {
                DataStorage.Instance.SetInt("SoulCount", DataStorage.Instance.GetInt("SoulCount", 0) + Value);
                Sound_Bank.PlayMusic(sound, 1);
                Destroy(gameObject);
            }
        }
           
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (timer < 0)
        {
            if (collision.CompareTag("GetItem"))
            {
                DataStorage.Instance.SetInt("SoulCount", DataStorage.Instance.GetInt("SoulCount", 0) + Value);
                Sound_Bank.PlayMusic(sound, 1);
                Destroy(gameObject);
            }
        }     
    }

}
