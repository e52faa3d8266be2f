/*
 * Equipment view holding a serialized scroll list; closing defers entirely to the base view.
 */
using AppCore;
using Common;
using Logic;
using Models;
using UnityEngine;
using UnityEngine.UI;


public class UIEquipView : UIBaseView
{
    public static string VIEW_NAME = "UIEquipView";

    [SerializeField]
    private ScrollRect _scrollList;

    protected override void DoCloseComplete()
    {
        base.DoCloseComplete();
    }
}
