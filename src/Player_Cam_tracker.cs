/*
 * Moves the camera in LateUpdate. It smoothly follows the player, clamped to x of at least 5.1 and
 * y of at least 1.5 at a fixed z of -26.5. While a shake runs, it jitters around the spot saved
 * when the shake began.
 */
using UnityEngine;

public class Player_Cam_tracker : MonoBehaviour
{

    public float Drag_X;
    public float Drag_Y;

    private Vector2 Camera_Speed;

    public GameObject player;
    private float CameraZ = -26.5f;

    public float ShakeDurationCounter;
    public float ShakeDurationAttack;

    public float ShakeIntensity;

    private float ShakeDuration;

    private Vector2 CameraPos;

    Transform CameraMovement;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        CameraMovement = gameObject.GetComponent<Transform>();
    }

    void LateUpdate()
    {

        // Following stops while a shake is running.
        if (ShakeDuration > 0)
        {

            // The Vector2 sum sets local z to 0, so the next line puts the depth back.
            CameraMovement.localPosition = CameraPos + Random.insideUnitCircle * ShakeIntensity;
            transform.position = new Vector3(transform.position.x, transform.position.y, CameraZ);


            ShakeDuration -= Time.deltaTime;
        }

        else
        {

            //smoothly tracks player

            float posX = Mathf.SmoothDamp(transform.position.x, player.transform.position.x, ref Camera_Speed.x, Drag_X);
            // Camera_Speed keeps each axis's SmoothDamp velocity between frames.
            float posY = Mathf.SmoothDamp(transform.position.y, player.transform.position.y, ref Camera_Speed.y, Drag_Y);

            transform.position = new Vector3(Mathf.Clamp(posX, 5.1f, 10000f), Mathf.Clamp(posY, 1.5f, 10000f), CameraZ);
        }
    }

    /// <summary>
    /// Attack shake: intensity 0.1 for ShakeDurationAttack seconds.
    /// </summary>
    void StartShakeAttack()
    {
        ShakeIntensity = 0.1f;
        CameraPos = gameObject.transform.localPosition;
        ShakeDuration = ShakeDurationAttack;
    }

    void StartShakeCounter()
    {
        ShakeIntensity = 0.3f;
        CameraPos = gameObject.transform.localPosition;
        ShakeDuration = ShakeDurationCounter;
    }
}
