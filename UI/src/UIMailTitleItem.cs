/*
 * One row in the mail list, taken from the pool at RES_PATH. SetData shows the title, the time
 * since the mail was received, the time until it expires, its read state and its delete toggle,
 * then subscribes to the mail's changes so the state text follows later updates. Each SetData
 * needs a matching Clean, which unsubscribes and frees the object. The toggle and read clicks go
 * to the list's event or open the read view.
 */
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIMailTitleItem : MonoBehaviour
{
    public const string RES_PATH = "Views/Items/MailTitleItem";

    [SerializeField] private Text _title;
    [SerializeField] private Text _recvTime;
    [SerializeField] private Text _expiredTime;
    [SerializeField] private Text _status;
    [SerializeField] private Toggle _btn;

    public event Action<bool, int> OnClickDeleteMailEvent;

    public Mail Mail { get; private set; }

    public void SetData(Mail mail, bool toDelete)
    {
        _btn.isOn = toDelete;
        Mail = mail;
        _title.text = mail.Title;

        DateTime now = DateTime.Now;
        // Both durations are worked out once against a single now value and do not update while
        // the row is shown.
        _recvTime.text = string.Format(Language.MailRecvTimeFormat, (now - mail.ReceiveTime).ToStringWithUnit(false));
        _expiredTime.text = string.Format(Language.MailExpireTimeFormat, (mail.ExpiredTime - now).ToStringWithUnit(false));
        UpdateState(mail.State);

        Mail.PropertyChanged += MailPropertyChanged;
    }

    public void Clean()
    {
        Mail.PropertyChanged -= MailPropertyChanged;
        transform.SetParent(null);
        GameObjectPool.Free(RES_PATH, gameObject);
    }

    private void MailPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(Mail.State))
        {
            // The new State is read by name from the sender through PropertyHelper, then passed to
            // UpdateState.
            UpdateState((MailState)PropertyHelper.GetValue(sender, nameof(Mail.State)));
        }
    }

    private void UpdateState(MailState state)
    {
        _status.text = (state == MailState.Unread) ? Language.Unread : Language.Read;
    }

    public void OnClickDelete(bool delete)
    {
        // Sends the toggle's new value together with the mail id, so the list can add or remove
        // that id.
        OnClickDeleteMailEvent?.Invoke(delete, Mail.MailId);
    }

    public void OnClickReadMail()
    {
        var view = UIViewManager.ShowView(UIReadMailView.VIEW_NAME) as UIReadMailView;
        view.SetMail(Mail);
    }
}
