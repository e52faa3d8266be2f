/*
 * Base for fight-result panels, which wait on replies from shared managers: opening the view
 * subscribes to room-leave and replay-data replies, and closing it unsubscribes them. Checking the
 * video requests replay data and shows a waiting indicator; the reply opens the replay view.
 * Back-to-lobby either leaves the room and closes on the reply, or closes at once. Fight-again
 * defers the rematch until this view has finished closing.
 */
using Models;
using Common.MVC;
using UnityEngine;
using Models.Msgs;
using AppCore;
using AppCore.Common;
using Common;
using AppCore.Controllers;

public abstract class BaseFightResultView: UIBaseView
{
    [SerializeField]
    private GameObject title;
    [SerializeField]
    private AudioClip showSound;
    /// <summary>
    /// Subclasses extend this with the settlement data. The base only plays the show sound, and
    /// skips it in Hero mode.
    /// </summary>
    public virtual void SetSettleData(IFightController fightController, INotifyFightSettleMsg data)
    {
        if (fightController.Map.GameMode != GameMode.Hero)
        {
            UISound.GetInstance().PlayOneShot(showSound);
        }
    }

    /// <summary>
    /// Set by subclasses; OnClickCheckVideo requests the replay for this id.
    /// </summary>
    public long FightId { get; protected set; }
 
    void Update()
    {
        // The title shows only while this view is the last child of its parent, which Unity UI
        // draws on top of its siblings.
        int siblingIndex = transform.GetSiblingIndex();
        title.gameObject.SetActive(siblingIndex == transform.parent.childCount - 1);
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        RoomManager.Instance.OnLeaveRoom += OnLeaveRoomRsp;
        FightReplayController.Instance.OnGetFightReplayDataRsp += OnGetFightReplayDataRsp;
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        UnlockAchievementCheck.Instance.Check();
    }

    protected override void DoCloseStart()
    {
        FightReplayController.Instance.OnGetFightReplayDataRsp -= OnGetFightReplayDataRsp;
        RoomManager.Instance.OnLeaveRoom -= OnLeaveRoomRsp;
        base.DoCloseStart();
    }

    protected override void DoCloseComplete()
    {
        base.DoCloseComplete();
        // Drops the rematch handler added by OnClickFightAgain, so it is not carried into a later
        // opening and closing of this view.
        base.OnCloseComplete -= MatchAgain;
    }

    public void OnClickCheckVideo()
    {
        var code = FightReplayController.Instance.GetFightReplayData(this.FightId);
        if(code == ErrorCodes.OK)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }

    public void OnClickBackToLobby()
    {
        if (RoomManager.Instance.Room != null)
        {
            // Inside a room, closing waits for the leave reply: OnLeaveRoomRsp closes this view
            // and reopens the room view if leaving failed.
            HintUtility.ShowHintAtErrorCode(RoomManager.Instance.LeaveRoom());
            return;
        }
        Close();
    }

    public void OnClickFightAgain()
    {
        // The rematch runs only once the close has completed.
        OnCloseComplete += MatchAgain;
        Close();
    }

    private void MatchAgain(UIBaseView view)
    {
        // With no room, a rematch is a new quick solo match in fun mode with props.
        if(RoomManager.Instance.Room == null)
        {
            // 匿名直接组队
            var targetMap = MapSelector.Instance.Select(GameMode.Fun, "Solo", PropsModeOption.Have);// 战斗/竞技，单人/双人，服务器上的匿名是战斗，1v1
            var code = FightMatchManager.Instance.StartQuickMatch(targetMap.Name);
            
            HintUtility.ShowHintAtErrorCode(code);
            if (code == ErrorCodes.OK)
            {
                Waiting.Show();
            }
        }
        else
        {
            // 重邀战友
            if(RoomManager.Instance.Room.Owner.IsOwner)
            {
                //准备界面开始按钮(房主才有)，快速开始
                UIRoomView roomView = ((UIRoomView)UIViewManager.ShowView(UIRoomView.VIEW_NAME));
                // Starts the room's match as if the owner had pressed start. For a non-owner
                // nothing is started, and the view just closes.
                roomView.OnClickStart();
            }
        }

       Close();
    }

    /// <summary>
    /// Takes a pooled object and parents it under parent. Local scale and position are reset
    /// because SetParent keeps the world transform. T must be on the pooled object's root.
    /// </summary>
    protected T AddItem<T>(string itemPath,Transform parent) where T: Component
    {
        var res = GameObjectPool.Allocate(itemPath).GetComponent<T>();
        res.transform.SetParent(parent);
        res.transform.localScale = Vector3.one;
        res.transform.localPosition = Vector3.zero;
        res.gameObject.SetActive(true);
        return res;
    }

    void OnLeaveRoomRsp(RoomManager manager, int code)
    {
        if (code != ErrorCodes.OK)
        {
            UIViewManager.ShowView(UIRoomView.VIEW_NAME);
        }
        Close();
    }

    void OnGetFightReplayDataRsp(int errorCode, IReplayPlayer player)
    {
        // The waiting shown by OnClickCheckVideo is hidden on both success and failure.
        Waiting.Hide();
        if (errorCode == ErrorCodes.OK)
        {
            var view = ((FightReplayView)UIViewManager.ShowView(FightReplayView.VIEW_NAME));
            view.SetPlayer(player);
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }
}
