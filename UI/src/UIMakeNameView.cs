/*
 * View for entering a nickname, holding an input field and two serialized text assets of names;
 * its initialization only runs the base class DoInit.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIMakeNameView : UIBaseView
{
    public const string VIEW_NAME = "UIMakeNameView";
    
    [SerializeField]
    InputField _nickname;

    [SerializeField]
    TextAsset _firstNames;
    
    [SerializeField]
    TextAsset _lastNames;

    protected override void DoInit()
    {
        base.DoInit();
    }

    public void OnClickRoll()
    {
    }

    public void OnClickMakeName()
    {
    }
}
