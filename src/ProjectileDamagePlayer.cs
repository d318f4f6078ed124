/*
 * Calls Player.DecreaseLife each time a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class ProjectileDamagePlayer : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D EnterCol)
    {
        if (EnterCol.CompareTag("Player"))
        {            
            Player.DecreaseLife();
        }
    }
}
