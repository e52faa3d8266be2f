/*
 * Defines a UnityEvent carrying a TurnRoundItem, and a UI item whose equality and hash use only
 * Index, so items with the same Index match in lookups.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AppCore;

[Serializable]
public class IntUnityEvent : UnityEngine.Events.UnityEvent<TurnRoundItem> { }

public class TurnRoundItem : UIBase
{
    public string Text;
    public int Index;
    CanvasGroup _canvasGroupUI;
    public UnityEngine.UI.Image _imageUI;

    public Image ImageUI => _imageUI;

    public CanvasGroup CanvasGroupUI
    {
        get
        {
            // On first access a new CanvasGroup is added to the object and cached.
            if (_canvasGroupUI == null)
                _canvasGroupUI = gameObject.AddComponent<CanvasGroup>();

            return _canvasGroupUI;
        }
    }

    public override bool Equals(object other)
    {
        var item = other as TurnRoundItem;
        // The object cast bypasses UnityEngine.Object's == overload, so false is returned only for
        // a real null or for an object that is not a TurnRoundItem.
        if ((object)item == null)
            return false;
        return Index == item.Index;
    }
    public override int GetHashCode()
    {
        return Index;
    }
}
