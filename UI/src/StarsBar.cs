/*
 * Holds inspector-assigned star sliders and the effect objects for added stars; it has no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsBar : MonoBehaviour
{
    [Tooltip("当前段位的星星数")]
    [SerializeField]
    private Slider[] starsBar;
    [Tooltip("当前段位的星星数")]
    [SerializeField]
    private GameObject[] addStarEffects;    //增加星星时的花火效果物体
}
