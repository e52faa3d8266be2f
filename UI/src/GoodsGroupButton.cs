/*
 * A shop tab toggle. When switched on, it raises OnGroupClick with a predicate that keeps goods
 * priced in its group's currency, or every good for All.
 */
using System;
using Models;
using UnityEngine;

/// <summary>
/// 商城分组页签: when turned on, hands the list a filter for its group.
/// </summary>
public class GoodsGroupButton : MonoBehaviour
{
    public enum Group
    {
        All,
        Coin,
        Diamond
    }

    [SerializeField]
    private Group _group = Group.All;

    public event Action<Func<GoodsDefine, bool>> OnGroupClick;

    public void OnClick(bool isOn)
    {
        // Switching off raises nothing, so only the tab being turned on sets the filter.
        if (isOn)
        {
            OnGroupClick?.Invoke(Contains);
        }
    }

    private bool Contains(GoodsDefine define)
    {
        switch (_group)
        {
            case Group.Coin:
                return define.CoinPrice > 0;
            case Group.Diamond:
                return define.DiamondPrice > 0;
            default:
                return true;
        }
    }
}
