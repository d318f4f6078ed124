/*
 * Sends GetDamaged up the hierarchy of any Enemy-tagged collider this trigger touches.
 */
using UnityEngine;

public class Projectile_Script : MonoBehaviour
{
    //Collide system with enemies.
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Enemy"))
        {
            collision.SendMessageUpwards("GetDamaged");
        }
    }
}
