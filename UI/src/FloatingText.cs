/*
 * Shows a text label taken from the AppCore.Common object pool under this object. The label drifts
 * by offset over duration, then goes back to the pool.
 */
using AppCore.Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{
    [SerializeField] string resPath;
    [SerializeField] Vector3 offset;
    [SerializeField] float duration;

    public void Show(string text)
    {
        var go = AppCore.Common.GameObjectPool.Allocate(resPath, null, true);
        go.GetComponent<Text>().text = text;

        var rectTransform = go.GetComponent<RectTransform>();
        // The pooled label is reparented here and its scale and position are reset, so it starts
        // at this object's origin.
        rectTransform.SetParent(transform);
        rectTransform.localScale = Vector3.one;
        rectTransform.localPosition = Vector3.zero;
        rectTransform.gameObject.SetActive(true);
        // The blendable move adds offset to the current position, and the completion callback
        // returns the label to the pool.
        rectTransform.DOBlendableLocalMoveBy(offset, duration).OnComplete(() => { AppCore.Common.GameObjectPool.Free(go); });
    }
}
