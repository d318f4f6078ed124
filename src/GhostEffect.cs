/*
 * Spawns a short-lived afterimage that copies the Player object's current sprite, position and
 * scale, tints itself to alpha 0.2 and destroys itself after 0.2 s.
 */
using UnityEngine;

public class GhostEffect : MonoBehaviour
{
    private SpriteRenderer Sprite;

    float timer = 0.2f;

    void Start()
    {
        Sprite = GetComponent<SpriteRenderer>();
        Sprite.sprite = GameObject.Find("Player").GetComponent<SpriteRenderer>().sprite;
        transform.position = GameObject.Find("Player").transform.position;
        transform.localScale = GameObject.Find("Player").transform.localScale;
        Sprite.color = new Vector4(50, 50, 50, 0.2f);
        Destroy(gameObject, timer);
    }
}
