/*
 * Drives an on/off switch. A click flips IsOn, whose setter tweens the slider between 0 and 1 with
 * DOTween over animaDuration and cross-fades target toward the on or off color. onValueChanged
 * fires as soon as the value changes, but the label text and final color are applied only by
 * OnEndSlide when the tween completes. SetIsOnWithNoAnimaNoNotify applies a state at once, with no
 * tween and no event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class SlideCheckbox : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    [SerializeField]
    Graphic target;
    [SerializeField]
    Slider slider;
    [SerializeField]
    Text label;
    [SerializeField]
    Color32 onColor = new Color32(255, 255, 255, 255);
    [SerializeField]
    Color32 offColor = new Color32(152, 149, 149, 205);
    [SerializeField]
    float animaDuration = 0.5f;
    [SerializeField]
    string onText;
    [SerializeField]
    string offText;

    [System.Serializable]
    public class Event : UnityEvent<bool> { }

    public Event onValueChanged;

    bool isOn;
    public bool IsOn
    {
        get
        {
            return isOn;
        }
        set
        {
            // Assigning the current value does nothing: no tween, no fade and no event.
            if(isOn != value)
            {
                isOn = value;
                if(isOn)
                {
                    DOTween.To(Slide, 0, 1, animaDuration).OnComplete(OnEndSlide);
                    target.CrossFadeColor(onColor, animaDuration, true, true);
                }
                else
                {
                    DOTween.To(Slide, 1, 0, animaDuration).OnComplete(OnEndSlide);
                    target.CrossFadeColor(offColor, animaDuration, true, true);
                }
                // Fires at the start of the tween, so listeners run before the label text
                // switches.
                onValueChanged?.Invoke(value);
            }
        }
    }

    public string OnText
    {
        get
        {
            return onText;
        }
        set
        {
            // Changing the text alone does not refresh the label; the label updates on the next
            // OnEndSlide.
            onText = value;
        }
    }

    public string OffText
    {
        get
        {
            return offText;
        }
        set
        {
            offText = value;
        }
    }

    public void SetIsOnWithNoAnimaNoNotify(bool isOn)
    {
        // Writes the field rather than IsOn, so no tween starts and onValueChanged stays silent.
        this.isOn = isOn;
        slider.value = isOn?1:0;
        OnEndSlide();
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
    }


    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        IsOn = !IsOn;
    }

    void Slide(float value)
    {
        slider.value = value;
    }

    void OnEndSlide()
    {
        label.text = isOn ? onText : offText;
        target.color = isOn ? onColor : offColor;
    }
}
