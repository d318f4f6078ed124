using UnityEngine;

/// <summary>
/// Holds the pause state; game time stands still while the game is paused.
/// </summary>
public static class GameManager
{
    private static bool paused = false;

    public static bool Paused
    {
        get { return paused; }

        set
        {
            paused = value;
            // Enemies and bosses never read Paused, so stopping game time is what halts them.
            Time.timeScale = paused ? 0 : 1;
        }
    }
}
