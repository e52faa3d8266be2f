/*
 * Turns this object to face target every LateUpdate. When smooth is on it slerps Time.deltaTime ×
 * damping of the way each frame (0.1 at 60 fps); otherwise it snaps with LookAt. Start freezes the
 * Rigidbody's rotation so physics leaves it unchanged.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
    float damping = 6f;
    bool smooth = true;

    void Start()
    {
        GetComponent<Rigidbody>().freezeRotation = true;
    }

    void LateUpdate()
    {
        if (target)
        {
            if (smooth)
            {
                Quaternion lookAtRotation = Quaternion.LookRotation(target.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, lookAtRotation, Time.deltaTime * damping);
            }
            else
            {
                transform.LookAt(target);
            }
        }
    }
}
