/*
 * Displays one shop good with its icon, name, description and price, and starts a purchase when
 * its buy button is clicked. A diamond price takes precedence over a coin price in both display
 * and purchase. An accepted purchase shows the waiting indicator, while a rejected one shows the
 * error hint at once.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIGoodItem : MonoBehaviour
{
    public const string RES_PATH = "Views/Items/UIGoodItem";

    [SerializeField]
    private Sprite _coin;
    [SerializeField]
    private Sprite _diamond;
    [SerializeField]
    private Image _payType;
    [SerializeField]
    private Text _price;

    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text _description;
    [SerializeField]
    private Image _goodsIcon;

    [SerializeField]
    private Button _buyBtn;

    public GoodsDefine Define
    {
        get;
        private set;
    }
    
    public void SetData(GoodsDefine define)
    {
        Define = define;
        // The price icon and buy button are re-enabled first, because a previous good set on this
        // pooled item may have hidden them.
        _payType.enabled = true;
        _buyBtn.gameObject.SetActive(true);
        // For example, DiamondPrice 10 and CoinPrice 500 display as 10 diamonds; with neither
        // above 0, the price icon, price text and buy button are hidden.
        if (define.DiamondPrice > 0)
        {
            _payType.sprite = _diamond;
            _price.text = define.DiamondPrice.ToString();
        }
        else if (define.CoinPrice > 0)
        {
            _payType.sprite = _coin;
            _price.text = define.CoinPrice.ToString();
        }
        else
        {
            _payType.enabled = false;
            _price.text = string.Empty;
            _buyBtn.gameObject.SetActive(false);
        }
        _goodsIcon.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/GoodsIcon", define.Icon);
        _name.text = define.DisplayName;
        _description.text = define.Description;
    }
    
    public void OnClickBuy()
    {
        string key = Define.Name;
        int code = 0;
        if (Define.DiamondPrice > 0)
        {
            code = Singleton<AppCore.ShopManager>.Instance.BuyGoodsByDiamond(key);
        }
        else if (Define.CoinPrice > 0)
        {
            code = Singleton<AppCore.ShopManager>.Instance.BuyGoodsByCoin(key);
        }
        if (code == ErrorCodes.OK)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }
}
