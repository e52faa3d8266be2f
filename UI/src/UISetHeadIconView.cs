/*
 * Lets the player pick a head icon from a scrolling list and request the change. DoInit builds one
 * HeadIconItem for each library entry that has a sprite in the head icon atlas. Clicking an item
 * calls ModifyHeadIcon. When that call returns success, the waiting view shows until
 * PlayerController reports the result through OnModifyHeadIcon, which closes the view on success
 * or shows the error hint. The result handler is subscribed only between open start and close
 * start.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;
using AppCore.Controllers;
using UnityEngine.U2D;

public class UISetHeadIconView : UIBaseView
{
    public static string VIEW_NAME = "UISetHeadIconlView";

    [SerializeField]
    private ScrollRect scrollRect;

    protected override void DoInit()
    {
        var altas = SpriteAtlasHelper.GetSpriteAtlas("SpriteAtlas/PlayerHeadIcon");
        var library = Common.Singleton<HeadIconLibrary>.Instance;
        foreach (var keyValue in library.HeadIcons)
        {
            var name = keyValue.Key;
            var sprite = altas.GetSprite(name);
            // Library entries without a matching atlas sprite get no item.
            if (sprite == null)
                continue;
            var item = GameObjectPool.Allocate(HeadIconItem.RES_PATH, false).GetComponent<HeadIconItem>();
            item.Init(name, sprite);
            item.OnChoosen += OnItemClick;
            item.transform.SetParent(scrollRect.content);
            item.transform.localScale = Vector3.one;
            Misc.SetActive(item, true);
        }
    }

    protected override void DoOpenStart()
    {
        Common.Singleton<AppCore.Controllers.PlayerController>.Instance.OnModifyHeadIcon += OnModifyHeadIcon;
        base.DoOpenStart();
    }

    protected override void DoCloseStart()
    {
        Common.Singleton<AppCore.Controllers.PlayerController>.Instance.OnModifyHeadIcon -= OnModifyHeadIcon;
        base.DoCloseStart();
    }

    private void OnModifyHeadIcon(AppCore.Controllers.PlayerController playerController, int code)
    {
        // The waiting view is hidden whatever the outcome, before branching on the code.
        Waiting.Hide();
        if (code == EC.Success)
        {
            Close();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }

    private void OnItemClick(string name)
    {
        var ret = Common.Singleton<AppCore.Controllers.PlayerController>.Instance.ModifyHeadIcon(name);
        if(ret == EC.Success)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(ret);
        }
    }
}
