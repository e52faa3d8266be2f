/*
 * Text input dialog: Confirm opens the shared view, stores the callback and sets the message and
 * the button label, falling back to Language.Confirm.
 */
using Logic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIInputDialogView : UIBaseView
{
    public const string VIEW_NAME = "UIInputDialogView";

    Func<string, bool> _callback;

    [SerializeField]
    private Text msg;

    [SerializeField]
    private InputField inputField;

    [SerializeField]
    private Text confirmText;

	public static void Confirm(string msg, Func<string, bool> callback, string confirmText = null)
    {
        UIInputDialogView view = UIViewManager.ShowView(VIEW_NAME) as UIInputDialogView;

        view._callback = callback;
        view.msg.text = msg;

        if (string.IsNullOrEmpty(confirmText))
        {
            confirmText = Language.Confirm;
        }
        view.confirmText.text = confirmText;
    }

	public void OnClickComfirm()
    {
        if (_callback != null)
        {
            // The view closes only when the callback returns true; the field is cleared either
            // way, and with no callback the click does nothing.
            if(_callback(inputField.text))
            {
                Close();
            }

            inputField.text = string.Empty;
        }
    }
}
