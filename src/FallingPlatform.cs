/*
 * Drops the listed platforms once every enemy in Enemies has been destroyed. Each platform's body
 * turns dynamic with gravity scale 5 and is removed 3 s later.
 */
using System.Collections.Generic;
using UnityEngine;

public class FallingPlatform : MonoBehaviour
{
    public List<GameObject> Enemies;
    public List<GameObject> platform;

    // Update is called once per frame
    void Update()
    {
        CheckFall();
    }

    void CheckFall()
    {

        // Any surviving enemy stops the check, so reaching the last index means all were null. An
        // empty Enemies list never enters the loop, so nothing falls.
        for (int x = 0; x < Enemies.Count; x++)
        {
            if(Enemies[x] != null)
            {
                break;
            }

            if (x == Enemies.Count -1)
            {
                for (int y = 0; y < platform.Count; y++)
                {
                    if (platform[y] != null)
                    {
                        platform[y].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                        platform[y].GetComponent<Rigidbody2D>().gravityScale = 5;

                        Destroy(platform[y], 3);
                    }

                }

            }


        }
    }
}
