using UnityEngine;

public class BlinkingEffect_Enemy : BlinkingEffect
{
    protected override void OnTriggerEnter2D(Collider2D EnterCol)
    {
        // Only "Player Attack" triggers the blink; other hazards don't.
        if (EnterCol.CompareTag("Player Attack")) //Only is triggered by player attack, not laser, bombs and etc.
        {
            Blinking = true;
        }
    }
}
