using UnityEngine;

/// <summary>
/// Sits on a boss's hurtbox: the hurtbox takes hits only while the boss, its parent, is tagged
/// "Boss".
/// </summary>
public class Enemy_Invul : MonoBehaviour
{
    private BoxCollider2D HurtBox;

    void Start()
    {
        HurtBox = GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        // The boss drops its tag while invulnerable, and the collider is gone once it dies.
        if (HurtBox != null)
        {
            HurtBox.enabled = transform.parent.CompareTag("Boss");
        }
    }
}
