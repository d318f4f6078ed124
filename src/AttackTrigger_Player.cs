using UnityEngine;

public class AttackTrigger_Player : MonoBehaviour
{
    /// <summary>
    /// On attack collider trigger, calls the Attacked() func in enemy
    /// while destroying the attack trigger also in this pass
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the first enemy hurtbox touched counts; the trigger destroys itself, so one swing
        // hits once.
        if(collision.gameObject.tag == "Enemy_HurtBox")
        {
            collision.SendMessageUpwards("Attacked");
            Destroy(this.gameObject);
        }
    }
}
