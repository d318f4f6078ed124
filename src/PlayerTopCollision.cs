using UnityEngine;

public class PlayerTopCollision : MonoBehaviour
{
    public GameObject player;


    /// <summary>
    /// Finishes a drop-through: once the head leaves the platform, the player collider comes back
    /// on. Leaving any other collider does not end it.
    /// </summary>
    private void OnTriggerExit2D(Collider2D ExitCol)
    {
        if (player.GetComponent<PlayerMovement>().GetJumpDown() == true && ExitCol.gameObject.tag == "Platform")
        {
            player.GetComponent<PlayerMovement>().SetJumpDown(false);

            if (ExitCol.gameObject.tag == "Platform")
            {
                player.GetComponent<PlayerMovement>().IsAtPlatform = false;
            }
            // Looks up by the name "Player" rather than the assigned field, so both must refer to
            // the same object.
            GameObject.Find("Player").GetComponent<Collider2D>().enabled = true;
        }
    }
}
