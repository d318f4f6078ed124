/*
 * Keeps player life in static fields, so it persists across instances and scene loads.
 * IncreaseLife caps it at 5, while DecreaseLife has no floor and plays GetDamage on the last
 * started Player's Animator.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private static int life = 5;
    static int MaxLife = 5;

    private static Animator Anim;

    private void Start()
    {
        Anim = GetComponent<Animator>();
    }

    public static void DecreaseLife()
    {
        Anim.Play("GetDamage");
        life--;
    }

    public static void IncreaseLife()
    {
        if (life < MaxLife)
        { 
            life++;
        }
    }

    public static int GetLife()
    {
        return life;
    }


    public static void ResetLife()
    {
        life = MaxLife;
    }
   
}
