using UnityEngine;

/// <summary>
/// The stage flag: OverPower turns true once the player touches it.
/// </summary>
public class HandState_Behaviour : MonoBehaviour
{
    public bool OverPower = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            OverPower = true;
        }
    }
}
