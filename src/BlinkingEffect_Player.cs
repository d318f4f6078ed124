/*
 * Starts the inherited blink only when an Enemy- or Boss-tagged trigger enters.
 */
using UnityEngine;

public class BlinkingEffect_Player : BlinkingEffect
{
    protected override void OnTriggerEnter2D(Collider2D EnterCol)
    {
        if (EnterCol.CompareTag("Enemy") || EnterCol.CompareTag("Boss"))
        {
            Blinking = true;
        }
    }
}
