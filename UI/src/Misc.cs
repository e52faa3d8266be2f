/*
 * Null-tolerant helpers for Unity objects: setting the active state of a GameObject or a
 * component's object, and cross-fading to a clip.
 */
using UnityEngine;

public static class Misc
{
    /// <summary>
    /// Null-safe; the state is set only when it changes.
    /// </summary>
    public static void SetActive(GameObject go, bool value)
    {
        if (go != null && go.activeSelf != value)
        {
            go.SetActive(value);
        }
    }

    public static void SetActive(Component component, bool value)
    {
        if (component != null)
        {
            SetActive(component.gameObject, value);
        }
    }

    public static void CrossFadeAnimation(GameObject go, string clip)
    {
        // A null object or a missing Animation component makes this call do nothing.
        var animation = go != null ? go.GetComponent<Animation>() : null;
        if (animation != null)
        {
            animation.CrossFade(clip);
        }
    }
}
