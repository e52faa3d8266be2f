/*
 * Loading screen that shows progress on a slider; with max at 1, a value of 0.5 fills half.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingSceneView : UIBaseView
{
    public const string VIEW_NAME = "UILoadingSceneView";

    [SerializeField]
    private Slider _progress;

    public void SetProgress(float value, float max = 1f)
    {
        _progress.maxValue = max;
        _progress.value = value;
    }
}
