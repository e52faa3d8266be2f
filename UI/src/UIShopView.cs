/*
 * Lists shop goods in a scroll view, filtered by the selected group button and sorted by price.
 * DoInit caches every GoodsDefine from DefineManager once and wires each GoodsGroupButton to
 * RefreshList. RefreshList returns the current items to GameObjectPool and allocates one
 * UIGoodItem per matching define. While the view is open, coin and diamond purchase results both
 * go to OnBuyGoods, which hides the waiting indicator and shows success or the error hint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppCore;
using Common;
using Models;
using UnityEngine;

public class UIShopView : UIBaseView
{
    public const string VIEW_NAME = "UIShopView";

    [SerializeField]
    private UnityEngine.UI.ScrollRect _goodsList;
    [SerializeField]
    private UnityEngine.UI.ToggleGroup _goodsGroup;

    private List<GoodsDefine> GoodsesDefine;
    
    protected override void DoInit()
    {
        base.DoInit();
        GoodsesDefine = new List<GoodsDefine>();
        Singleton<DefineManager>.Instance.ForeEachDefines((GoodsDefine define) =>
        {
            GoodsesDefine.Add(define);
            return true;
        });
        GoodsGroupButton[] buttons = _goodsGroup.GetComponentsInChildren<GoodsGroupButton>();
        foreach (var button in buttons)
        {
            button.OnGroupClick += RefreshList;
        }

        // Needs at least one GoodsGroupButton under the group, since an empty array makes
        // buttons[0] throw. The handlers are added before this call so that an initial selection
        // can reach RefreshList.
        buttons[0].OnClick(true);
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Singleton<ShopManager>.Instance.OnBuyGoodsByCoin += OnBuyGoods;
        Singleton<ShopManager>.Instance.OnBuyGoodsByDiamond += OnBuyGoods;
    }
    
    protected override void DoCloseComplete()
    {
        Singleton<ShopManager>.Instance.OnBuyGoodsByDiamond -= OnBuyGoods;
        Singleton<ShopManager>.Instance.OnBuyGoodsByCoin -= OnBuyGoods;
        base.DoCloseComplete();
    }

    private void RefreshList(Func<GoodsDefine, bool> predicate)
    {
        Clean();
        // Sorted by CoinPrice, then DiamondPrice, so coin 0 with diamond 50 comes before coin 100
        // with diamond 0.
        foreach (var define in GoodsesDefine.Where(predicate).OrderBy(a => a.CoinPrice).ThenBy(a => a.DiamondPrice).ToArray())
        {
            UIGoodItem item = GameObjectPool.Allocate(UIGoodItem.RES_PATH).GetComponent<UIGoodItem>();
            item.SetData(define);
            item.transform.SetParent(_goodsList.content);
            item.transform.localScale = Vector3.one;
            item.gameObject.SetActive(true);
        }
    }

    private void Clean()
    {
        // Always takes child 0, because SetParent(null) removes it from content and lowers
        // childCount on each pass.
        while (_goodsList.content.childCount > 0)
        {
            var child = _goodsList.content.GetChild(0);
            child.SetParent(null);
            GameObjectPool.Free(UIGoodItem.RES_PATH, child.gameObject);
        }
    }

    private void OnBuyGoods(AppCore.ShopManager shopManager, int errorCode)
    {
        Waiting.Hide();
        if (errorCode == ErrorCodes.OK)
        {
            HintUtility.ShowHint(Language.Buy + Language.Success);
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }
}
