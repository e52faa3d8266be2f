/*
 * Modal yes/no dialog. Confirm opens the shared view through UIViewManager and fills its texts,
 * using Language.Confirm and Language.Cancel when a label is null or empty. Each button closes the
 * view and then reports true or false to the stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ConfirmDialogView : UIBaseView
{
    public const string VIEW_NAME = "UIConfirmDialogView";

    [SerializeField]
    private Text msg;

    [SerializeField]
    private Text confirmText;

    [SerializeField]
    private Text cancelText;
    
    [SerializeField]
    private GameObject cancelBtn;

    private Action<bool> callback;


    public static void Confirm(string msg, Action<bool> callback, bool showCancelBtn = true, string confirmText = null, string cancelText = null)
    {
        ConfirmDialogView view = UIViewManager.ShowView(VIEW_NAME) as ConfirmDialogView;

        view.cancelBtn.SetActive(showCancelBtn);

        view.callback = callback;
        view.msg.text = msg;

        if(string.IsNullOrEmpty(confirmText))
        {
            confirmText = Language.Confirm;
        }
        view.confirmText.text = confirmText;

        if(string.IsNullOrEmpty(cancelText))
        {
            cancelText = Language.Cancel;
        }
        view.cancelText.text = cancelText;
    }

    public void OnClickComfirm()
    {
        Close();
        callback?.Invoke(true);
    }

    public void OnClickCancel()
    {
        Close();
        callback?.Invoke(false);
    }

    /// <summary>
    /// Hides the view without invoking the stored callback.
    /// </summary>
    public static void CloseDialog()
    {
        UIViewManager.HidView(VIEW_NAME);
    }
}
