/*
 * Exposes this object's transform through a static field while it exists.
 */
using UnityEngine;

public class HUDCanvas : MonoBehaviour
{
    public static Transform HUDCanvasTransform;
    void Awake()
    {
        HUDCanvasTransform = transform;
    }

    void OnDestroy()
    {
        HUDCanvasTransform = null;
    }
}
