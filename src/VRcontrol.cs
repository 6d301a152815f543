/*
 * Keeps the player body turned with the VR camera's heading and places the camera each frame: at
 * the head normally, and at a second anchor during animator states tagged "AL" or "AR" or once the
 * character is no longer alive.
 */
using UnityEngine;


public class VRcontrol : MonoBehaviour
{
    public Transform vrcamera;

    public Transform player;

    public Transform head;

    public Transform secondPosition;

    public Animator playerAnim;

    public float height;

    Vector3 cameraPos;

    public GameObject canvas;

    public float distance = 0.1f;

    void Start()
    {
    }

    void Update()
    {
        if (CharControl.alive)
        {
            Quaternion rot = vrcamera.rotation;
            // Only the y and w components remain, so the body follows the camera's turn about the
            // vertical axis without pitch or roll.
            rot.x = 0;
            rot.z = 0;

            player.rotation = rot;

            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("AL") || playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("AR"))
            {
                cameraPos.x = secondPosition.position.x;
                cameraPos.y = secondPosition.position.y;
                cameraPos.z = secondPosition.position.z;
                vrcamera.position = cameraPos;

            }
            else
            {
                cameraPos.x = head.position.x;
                cameraPos.y = head.position.y;
                cameraPos.z = head.position.z;
                vrcamera.position = cameraPos;
            }
        }

        if(!CharControl.alive)
        {
            cameraPos.x = secondPosition.position.x;
            cameraPos.y = secondPosition.position.y;
            cameraPos.z = secondPosition.position.z;
            vrcamera.position = cameraPos;
        }

    }
}
