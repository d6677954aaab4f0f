/*
 * Follows a target and enables this camera only on the instance whose player owns it, so each
 * player views through their own camera.
 */
using UnityEngine;
using MLAPI;

public class CameraFollow : NetworkBehaviour
{
    public Transform target;
    public float m_speed = 0.1f;

    Camera mycam;

    void Start()
    {
        mycam = GetComponent<Camera>();
    }

    void Update()
    {
        if (IsOwner == false)
        {
            mycam.enabled = false;
        }
        else
        {
            mycam.enabled = true;
        }
        if (target)
        {
            // Closes m_speed of the remaining gap each frame (0.1 covers a tenth), then shifts z
            // back by 10.
            transform.position = Vector3.Lerp(transform.position, target.position, m_speed) + new Vector3(0, 0, -10);
        }
    }
}
