/*
 * Orbits the camera around the lookAt target. Update accumulates yaw and pitch from the mouse, and
 * LateUpdate places the camera at distance from the target and aims it slightly above.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private const float Y_ANGL_MIN = 10;
    private const float Y_ANGL_MAX = 50;

    public Transform lookAt;
    private Transform camTransform;



    public float currentX = 0;
    public float distance = 1;
    public float currentY = 50;

    public float sensivityX = 4;
    public float sensivityY = 1;

    // Use this for initialization
    void Start()
    {
        camTransform = transform;
        
    }

    // Update is called once per frame
    void Update()
    {
        currentX += Input.GetAxis("Mouse X");
        currentY += Input.GetAxis("Mouse Y");
        // Keeping pitch between 10 and 50 degrees keeps the camera above the target.
        currentY = Mathf.Clamp(currentY, Y_ANGL_MIN, Y_ANGL_MAX);
    }
    void LateUpdate()
    {
        Vector3 dir = new Vector3(0, 0, -distance);
        Quaternion rotation = Quaternion.Euler(currentY, currentX, 0);
        // With pitch 50, yaw 0 and distance 1, the offset is about (0, 0.77, -0.64), which is
        // above and behind the target.
        camTransform.position = lookAt.position + rotation * dir;
        camTransform.LookAt(lookAt.position + new Vector3(0f, 0.5f, 0f));
    }
}
