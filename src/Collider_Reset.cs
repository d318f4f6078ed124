/*
 * Each time a Player-tagged collider enters, switches this object's box collider off and back on
 * within the same call.
 */
using UnityEngine;

public class Collider_Reset : MonoBehaviour
{

    Collider2D ThisCollider;

    // Start is called before the first frame update
    void Start()
    {
        ThisCollider = gameObject.GetComponent<BoxCollider2D>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {                
        if (collision.CompareTag("Player"))
        {
            ThisCollider.enabled = false;
            ThisCollider.enabled = true;
        }
    }
}
