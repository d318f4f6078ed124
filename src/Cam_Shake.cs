using UnityEngine;

public class Cam_Shake : MonoBehaviour
{
    public float ShakeIntensity;

    private float ShakeDuration;

    Transform CameraMovement;

    // Start is called before the first frame update
    void Start()
    {
        CameraMovement = gameObject.GetComponent<Transform>();
    }


    void Update()
    {
        if (ShakeDuration > 0)
        {
            // Shakes around the local origin, so this only suits a camera child with a zero rest
            // offset.
            CameraMovement.localPosition = Random.insideUnitCircle * ShakeIntensity;
            ShakeDuration -= Time.deltaTime;

            // Back at the rest offset once the shake is over.
            if (ShakeDuration <= 0)
                CameraMovement.localPosition = Vector3.zero;
        }        
    }

    /// <summary>
    /// Duration is ignored; it always uses 0.2 s and 0.2 intensity.
    /// </summary>
    void StartShake(float Duration)
    {
        ShakeDuration = 0.2f;
        ShakeIntensity = 0.2f;
    }

    void StartCounterShake()
    {
        ShakeDuration = 0.5f;
        ShakeIntensity = 0.3f;
    }

}
