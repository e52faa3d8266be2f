/*
 * On open, builds the normal share URL, shows it, copies it to the system clipboard and shows a
 * hint. The copy button copies the shown text again.
 */
using UnityEngine;
using UnityEngine.UI;
using AppCore;

public class UIShareView : UIBaseView
{
    public const string VIEW_NAME = "UIShareView";

    public Text m_labURL;

    protected override void DoOpenStart()
    {
        m_labURL.text = Common.Singleton<ShareManager>.Instance.MakeShareUrl(ShareType.Normal);
        GUIUtility.systemCopyBuffer = m_labURL.text;
        HintUtility.ShowHint(Language.ShareUrlCopySuccesss);
        base.DoOpenStart();
    }

    public void OnClickCopy()
    {
        GUIUtility.systemCopyBuffer = m_labURL.text;
        HintUtility.ShowHint(Language.ShareUrlCopySuccesss);
    }
}
