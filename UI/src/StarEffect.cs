/*
 * Exposes a serialized Slider and Animator; value and maxValue pass straight through to the
 * slider, so callers set star progress without reaching into the Slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarEffect : MonoBehaviour
{
    [Header("勾上使用 Whole Numbers")]
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private Animator animator;
    public Slider Slider => slider;
    public Animator Animator => animator;

    public float value
    {
        get => slider.value;
        set => slider.value = value;
    }

    public float maxValue
    {
        get => slider.maxValue;
        set => slider.maxValue = value;
    }
}
