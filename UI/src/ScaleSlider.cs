/*
 * Clamps a value to 0–1 and shows it by scaling one of two images. Above warnThreshold only normal
 * is enabled and scaled, otherwise only warn is, so 0.9 scales normal to 0.9 and hides warn.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleSlider : MonoBehaviour
{
    [SerializeField]
    Image normal;
    [SerializeField]
    Image warn;
    [Range(0,1)]
    public float warnThreshold = 0.7f;

    public void SetValue(float percent)
    {
        percent = Mathf.Clamp(percent, 0, 1);
        bool beyondThreshold = percent > warnThreshold;
        normal.enabled = beyondThreshold;
        warn.enabled = !beyondThreshold;
        var target = beyondThreshold ? normal : warn;
        target.transform.localScale = new Vector3(percent, percent, 1);
    }
}
