/*
 * Handles the player's counter hitbox. Touching a collider tagged Enemy_Counter sends Countered up
 * that enemy's hierarchy and starts a short hit-stop. The hit-stop freezes the parent body and
 * animator, then waits 0.1 s of real time. After that it shakes the scene camera, spawns the
 * particle and restores movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CounterTrigger_Player : MonoBehaviour
{
    public Camera worldCam;

    public GameObject Particle;
    public Rigidbody2D ParentRB;
    public Transform Player;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy_Counter"))
        {
                          
            collision.SendMessageUpwards("Countered");
            StartCoroutine(WaitforHitstun());
        }
    }

    void Start()
    {
        worldCam = GameObject.FindGameObjectWithTag("SceneCam").GetComponent<Camera>();

    }

    IEnumerator WaitforHitstun()
    {
        ParentRB.constraints = RigidbodyConstraints2D.FreezeAll;
        GetComponentInParent<Animator>().speed = 0;
       
       
        yield return new WaitForSecondsRealtime(0.1f);
        worldCam.SendMessage("StartCounterShake", 0.3f);
        Instantiate(Particle, transform.position, transform.rotation);
        // After the pause the constraints go back to FreezeRotation, not to whatever they held
        // before.
        ParentRB.constraints = RigidbodyConstraints2D.FreezeRotation;
        GetComponentInParent<Animator>().speed = 1;

      
    }

    public void HitStun()
    {
       
                StartCoroutine(WaitforHitstun());
          
    }
}
