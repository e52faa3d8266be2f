/*
 * Shows one board tile. SetCell binds it to a grid point and resets the card, name, selection mark
 * and any running blink. Blink flips the card's visibility on a coroutine and returns how long
 * that takes.
 */
using System.Collections;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 棋盘上的一个方块：显示卡片名，选中标记，闪烁
/// </summary>
public class CellItem : MonoBehaviour
{
    [SerializeField]
    private Image card;
    [SerializeField]
    private Text cardName;
    [SerializeField]
    private GameObject selected;

    public LinePoint CellPoint { get; private set; }

    // cell为null或无效时显示为空格
    public void SetCell(LinePoint point, LineCell cell)
    {
        // Stops a blink left over from the previous cell; otherwise DoBlink would restore that
        // cell's card state over the new one.
        StopAllCoroutines();
        CellPoint = point;
        var valid = cell != null && cell.IsValid;
        card.enabled = valid;
        cardName.text = valid ? cell.DefineName : string.Empty;
        SetSelected(false);
    }

    public void SetSelected(bool isSelected)
    {
        Misc.SetActive(selected, isSelected);
    }

    // 闪烁times次，返回持续的秒数
    public float Blink(int times, float interval)
    {
        StartCoroutine(DoBlink(times, interval));
        // Each time is one flipped interval and one restored interval, so 3 times at 0.2 s gives
        // 1.2 s.
        return times * interval * 2;
    }

    private IEnumerator DoBlink(int times, float interval)
    {
        // The state read here is inverted, so an empty cell flashes its card on rather than off.
        var shown = card.enabled;
        for (int i = 0; i < times; i++)
        {
            card.enabled = !shown;
            yield return new WaitForSeconds(interval);
            card.enabled = shown;
            yield return new WaitForSeconds(interval);
        }
    }
}
