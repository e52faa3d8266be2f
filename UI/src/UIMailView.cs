/*
 * Mail list view: on open it creates a title row for each unexpired mail of the local player.
 * After that it follows additions and removals in the player's mail dictionary and delete results
 * from MailManager. Ids marked for deletion live in _toDeleteList, so rows created again restore
 * their toggle. Delete sends one request per marked id, and a removed mail leaves both the rows
 * and the marked set. On close every row is unhooked and returned to the pool.
 */
using AppCore;
using Common;
using Models;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMailView : UIBaseView
{
    public static string VIEW_NAME = "UIMailView";

    [SerializeField] private ScrollRect _mailTitleList;

    /// <summary>
    /// Kept across close and reopen. Entries only leave when they are unticked or when their mail
    /// is removed.
    /// </summary>
    private List<int> _toDeleteList = new List<int>();


    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        Player player = PlayerManager.Instance.MyPlayer;
        DateTime now = DateTime.Now;
        foreach (var mail in player.Mails.Values)
        {
            // Mails that expire at or before now are skipped, but only here. OnMailAdd creates
            // rows without this check.
            if (mail.ExpiredTime <= now)
            {
                continue;
            }

            CreateMailTitleItem(mail);
        }

        player.Mails.AsIntKeySyncDictionary().OnAdd += OnMailAdd;
        player.Mails.AsIntKeySyncDictionary().OnRemove += OnMailRemove;
        MailManager.Instance.OnDeleteMail += OnDeleteMail;
    }

    protected override void DoCloseComplete()
    {
        // Clean detaches the row, so childCount drops each time round. Reading index 0 therefore
        // empties the list; a row that did not detach would make this loop forever.
        while (_mailTitleList.content.childCount > 0)
        {
            var item = _mailTitleList.content.GetChild(0).GetComponent<UIMailTitleItem>();
            item.OnClickDeleteMailEvent -= OnClickToDeleteMail;
            item.Clean();
        }

        Player player = PlayerManager.Instance.MyPlayer;
        player.Mails.AsIntKeySyncDictionary().OnAdd -= OnMailAdd;
        player.Mails.AsIntKeySyncDictionary().OnRemove -= OnMailRemove;
        MailManager.Instance.OnDeleteMail -= OnDeleteMail;

        base.DoCloseComplete();
    }

    private void CreateMailTitleItem(Mail mail)
    {
        // Allocated inactive and only activated after SetData and the event hookup are done.
        var item = GameObjectPool.Allocate(UIMailTitleItem.RES_PATH, false).GetComponent<UIMailTitleItem>();
        item.transform.SetParent(_mailTitleList.content);
        item.transform.localScale = Vector3.one;
        item.SetData(mail, _toDeleteList.Contains(mail.MailId));
        item.OnClickDeleteMailEvent += OnClickToDeleteMail;
        Misc.SetActive(item, true);
    }

    private void OnDeleteMail(MailManager manager, int code)
    {
        // The indicator is hidden for every delete result, and only failures show a hint.
        Waiting.Hide();
        if (code != ErrorCodes.OK)
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }

    private void OnMailAdd(IIntKeySyncDictionary dic, int key, object value)
    {
        CreateMailTitleItem((Mail)value);
    }

    private void OnMailRemove(IIntKeySyncDictionary dic, int key, object value)
    {
        int mailId = key;
        if (_toDeleteList.Contains(mailId))
        {
            _toDeleteList.Remove(mailId);
        }

        // Linear search by mail id. It stops at the first match, which also keeps the loop from
        // running on after Clean has removed a child.
        for (int i = 0; i < _mailTitleList.content.childCount; i++)
        {
            var item = _mailTitleList.content.GetChild(i).GetComponent<UIMailTitleItem>();
            if(item.Mail.MailId == mailId)
            {
                item.OnClickDeleteMailEvent -= OnClickToDeleteMail;
                item.Clean();
                break;
            }
        }
    }

    private void OnClickToDeleteMail(bool toDelete, int id)
    {
        if (toDelete)
        {
            _toDeleteList.Add(id);
        }
        else
        {
            _toDeleteList.Remove(id);
        }
    }

    #region 按键响应
    public void OnClickDelete()
    {
        // Each accepted request shows the waiting indicator, and every code, OK included, is
        // passed to ShowHintAtErrorCode.
        foreach (var mailId in _toDeleteList)
        {
            var errorCode = MailManager.Instance.DeleteMail(mailId);
            if (errorCode == ErrorCodes.OK)
            {
                Waiting.Show();
            }

            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }
    #endregion
}
