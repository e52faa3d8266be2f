/*
 * Reports the player whose id is in m_UserId, with a reason picked from m_Toggles, free text and
 * an optional hidden remark set by the caller. The view listens to OnComplain while open, and
 * closing clears both the text and the hidden remark.
 */
using AppCore.Controllers;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIComplainView : UIBaseView
{
	public const string VIEW_NAME = "UIComplainView";
	public InputField m_edtText;
	public Toggle[] m_Toggles;
	public int m_UserId;
    private string playerInvisibleRemark;

	protected override void DoOpenStart()
	{
		Singleton<PlayerController>.Instance.OnComplain += OnComplain;
		base.DoOpenStart();
	}

	protected override void DoCloseStart()
	{
        playerInvisibleRemark = string.Empty;
		m_edtText.text = string.Empty;
		Singleton<PlayerController>.Instance.OnComplain -= OnComplain;
        base.DoCloseStart();
    }

    public void SetPlayerInvisibleRemark(string remark)
    {
        playerInvisibleRemark = remark;
    }
	public void OnClickSumit()
	{
        int reason = 0;
		// The reason is the index of the last toggle that is on: toggles 1 and 3 on give reason 3,
		// and none on gives 0. The index is cast straight to ComplainReason, so the toggle order
		// must match the enum.
		for (int i = 0; i < m_Toggles.Length; i++)
		{
			if (m_Toggles[i].isOn)
			{
				reason = i;
			}
		}

		string remark = m_edtText.text;
        if (!string.IsNullOrEmpty(playerInvisibleRemark))
        {
            // A hidden remark "a" and text "b" are sent as "a;b".
            remark = string.Format("{0};{1}", playerInvisibleRemark, remark);
        }

		int Code = Singleton<PlayerController>.Instance.Complain(m_UserId, (ComplainReason)reason, remark);
		HintUtility.ShowHintAtErrorCode(Code);

		if (Code == EC.Success)
		{
			Waiting.Show();
		}
	}

	private void OnComplain(PlayerController arg1, int Code, ComplainReason reason, int targetId)
	{
		Waiting.Hide();
		HintUtility.ShowHintAtErrorCode(Code);

		if (Code == EC.Success)
		{
			Close();
		}
	}
}
