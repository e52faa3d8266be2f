/*
 * Mail reader. SetMail stores the mail, hides the attachment rows and take button, and sends a
 * read request if the mail is unread. DoOpenComplete then fills in the content and shows the coin
 * and diamond rows only for amounts above zero. SetMail must be called before the open completes,
 * because DoOpenComplete reads _mail. Read and take results are followed from open start to close
 * start, and each result hides the waiting indicator.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIReadMailView : UIBaseView
{
    public static string VIEW_NAME = "UIReadMailView";

    [SerializeField] private Text _content;
    [SerializeField] private Text _coin;
    [SerializeField] private Text _diamond;
    [SerializeField] private Button _takeBtn;

    private Mail _mail;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        MailManager.Instance.OnReadMail += OnReadMail;
        MailManager.Instance.OnTakeMailAttachments += OnTakeMailAttachments;
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();

        _content.text = _mail.Content;

        // Set when either amount is positive. For example, coin 0 and diamond 5 shows only the
        // diamond row and the take button.
        bool needTakeAttachments = false;
        if (_mail.Coin > 0)
        {
            _coin.text = _mail.Coin.ToString();
            needTakeAttachments = true;
            // Each amount's text sits inside a parent row, and the whole row is switched on or
            // off.
            _coin.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            _coin.transform.parent.gameObject.SetActive(false);
        }

        if (_mail.Diamond > 0)
        {
            _diamond.text = _mail.Diamond.ToString();
            needTakeAttachments = true;
            _diamond.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            _diamond.transform.parent.gameObject.SetActive(false);
        }

        _takeBtn.gameObject.SetActive(needTakeAttachments);
        if (needTakeAttachments)
        {
            // A mail whose attachments were already taken keeps the button visible but disabled.
            _takeBtn.interactable = _mail.State != MailState.HasTaken;
        }
    }

    protected override void DoCloseStart()
    {
        MailManager.Instance.OnReadMail -= OnReadMail;
        MailManager.Instance.OnTakeMailAttachments -= OnTakeMailAttachments;
        base.DoCloseStart();
    }

    private void OnReadMail(MailManager manager, int code)
    {
        HintUtility.ShowHintAtErrorCode(code);
        Waiting.Hide();
    }

    private void OnTakeMailAttachments(MailManager manager, int code)
    {
        if (code == ErrorCodes.OK)
        {
            //更新附件按钮可用状态
            _takeBtn.interactable = false;
        }

        HintUtility.ShowHintAtErrorCode(code);
        Waiting.Hide();
    }

    public void SetMail(Mail mail)
    {
        _mail = mail;

        // The rows start hidden until DoOpenComplete decides what to show.
        _coin.transform.parent.gameObject.SetActive(false);
        _diamond.transform.parent.gameObject.SetActive(false);
        _takeBtn.gameObject.SetActive(false);

        if (mail.State == MailState.Unread)
        {
            var errorCode = MailManager.Instance.ReadMail(mail.MailId);
            if (errorCode == ErrorCodes.OK)
            {
                Waiting.Show();
            }

            // The code is shown even when the request is accepted.
            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }

    #region 按键响应
    public void OnClickTakeAttachments()
    {
        var errorCode = MailManager.Instance.TakeMailAttachments(_mail.MailId);
        if(errorCode == ErrorCodes.OK)
        {
            Waiting.Show();
        }

        HintUtility.ShowHintAtErrorCode(errorCode);
    }
    #endregion
}
