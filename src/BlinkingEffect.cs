using UnityEngine;

/// <summary>
/// Hit flicker: visibility toggles every EachBlinkDuration (0.05 s) for BlinkDuration (1 s), then
/// the sprite is always left visible.
/// </summary>
public class BlinkingEffect : MonoBehaviour
{
    protected bool Blinking = false;
    private float BlinkTimer = 0;
    public float BlinkDuration = 1f;
    private float EachBlinkTimer = 0;
    public float EachBlinkDuration = 0.05f;
    public GameObject TheObject;
    private SpriteRenderer TheSprite;
    private bool HasSprite = true;

    // Start is called before the first frame update
    void Start()
    {
        if(TheObject == null) //If no object is selected
        {
            // With no target set, this object's own renderer blinks.
            TheSprite = GetComponent<SpriteRenderer>(); //Get itself
        }
        else
        {
            TheSprite = TheObject.GetComponent<SpriteRenderer>(); //Get the object itself
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Blinking)
        {
            Blink();
        }
    }

    //Blinking
    private void Blink()
    {
        BlinkTimer += Time.deltaTime;
        EachBlinkTimer += Time.deltaTime;

        // One toggle per frame at most, so frames longer than 0.05 s blink slower than set.
        if (EachBlinkTimer >= EachBlinkDuration)
        {
            HasSprite = !HasSprite; //Setting the variable to opposite

            if (HasSprite)
            {
                TheSprite.enabled = false; //Invisible mode
            }
            else
            {
                TheSprite.enabled = true; //Visible mode
            }

            EachBlinkTimer = 0;
        }

        if (BlinkTimer >= BlinkDuration) //Once the blinking duration has ended.
        {
            BlinkTimer = 0;
            Blinking = false;
            TheSprite.enabled = true; //Always return to visible mode before stopping the process
            HasSprite = true;
        }
    }

    protected virtual void OnTriggerEnter2D (Collider2D EnterCol)
    {
        // A new hit while blinking doesn't restart the timer; the blink still ends after the first
        // hit's duration.
        Blinking = true;
    }
}
