/*
 * Sends free-text advice as a complaint with target 0 and reason Advice, then waits for the
 * PlayerController's OnComplain result. Commit shows the waiting indicator only when the request
 * is accepted. The handler is subscribed from open start to close start; it hides the indicator,
 * shows the code's hint, and on success clears the text, closes the view and thanks the user.
 */
using Models;

public class UIAdviceView : UIBaseView
{
    public const string VIEW_NAME = "UIAdviceView";

    [UnityEngine.SerializeField]
    private UnityEngine.UI.InputField inputField;
    public void OnClickCommit()
    {
        if (string.IsNullOrEmpty(inputField.text))
        {
            return;
        }

        int Code = Common.Singleton<AppCore.Controllers.PlayerController>.Instance.Complain(0, ComplainReason.Advice, inputField.text);
        HintUtility.ShowHintAtErrorCode(Code);

        if (Code == EC.Success)
        {
            Waiting.Show();
        }
    }

    public void OnClickCancel()
    {
        inputField.text = null;
        Close();
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Common.Singleton<AppCore.Controllers.PlayerController>.Instance.OnComplain += OnComplain;
    }

    protected override void DoCloseStart()
    {
        Common.Singleton<AppCore.Controllers.PlayerController>.Instance.OnComplain -= OnComplain;
        base.DoCloseStart();
    }

    /// <summary>
    /// Reason and target are not checked, so any complaint result raised while this view is open is
    /// handled here.
    /// </summary>
    private void OnComplain(AppCore.Controllers.PlayerController arg1, int Code, ComplainReason reason,int targetId)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == EC.Success)
        {
            inputField.text = string.Empty;
            Close();
            HintUtility.ShowHint(Language.ThankYouForReport);
        }
    }
}
