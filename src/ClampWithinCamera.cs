/*
 * Each frame, places this object at the Target's y and z, with x clamped between 1% and 99% of the
 * main camera's view width at the target's depth, keeping it on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClampWithinCamera : MonoBehaviour
{
    public GameObject Target;

    private Vector3 TargetPos;

    private Camera Cam;

    // Start is called before the first frame update
    void Start()
    {
        Cam = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        TargetPos = Cam.WorldToViewportPoint(Target.transform.position);

        // Viewport z is the distance from the camera, so both edge points lie at the target's
        // depth.
        Vector3 min = Cam.ViewportToWorldPoint(new Vector3(0.01f, TargetPos.y, TargetPos.z));

        Vector3 max = Cam.ViewportToWorldPoint(new Vector3(0.99f, TargetPos.y, TargetPos.z));

        float posX = Mathf.Clamp(Target.transform.position.x, min.x, max.x);

        transform.position = new Vector3(posX, Target.transform.position.y, Target.transform.position.z);
    }

   
}
