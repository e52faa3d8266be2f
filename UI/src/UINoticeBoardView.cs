/*
 * Shows the game notices from the client config as tabbed pages. Display shows one toggle per
 * notice, up to the number of toggles, hides the rest, labels each visible toggle with its notice
 * title, then selects the first tab and shows its content. Each toggle handler shows its fixed
 * notice's content when that toggle turns on.
 */
using AppCore;
using Live;
using UnityEngine;
using UnityEngine.UI;

public class UINoticeBoardView : UIBaseView
{
    public const string VIEW_NAME = "UINoticeBoardView";
    public Text m_Text;
    public Toggle[] m_togPage;

    public override void Display()
    {
        base.Display();

        for(int i = 0; i < m_togPage.Length; i ++)
        {
            // With 5 toggles and 3 notices, toggles 0 to 2 are shown and titled, and toggles 3 and
            // 4 are hidden.
            if (i >= LiveController.Instance.ClientConfig.GameNotices.Length)
            {
                Misc.SetActive(m_togPage[i].gameObject, false);
            }
            else
            {
                Misc.SetActive(m_togPage[i].gameObject, true);
                m_togPage[i].GetComponentInChildren<Text>().text = LiveController.Instance.ClientConfig.GameNotices[i].Title;
            }
        }
        
        // Indexing the first notice needs at least one notice and one toggle; with an empty notice
        // array this line throws.
        m_togPage[0].isOn = true;
        m_Text.text = LiveController.Instance.ClientConfig.GameNotices[0].Content;
    }

    /// <summary>
    /// Handlers 0 to 4 each read a fixed notice index; the toggles for missing notices are hidden,
    /// so they cannot be switched on by the player.
    /// </summary>
    public void OnTog0Change(bool Value)
    {
        if (Value)
        {
            m_Text.text = LiveController.Instance.ClientConfig.GameNotices[0].Content;
        }
    }

    public void OnTog1Change(bool Value)
    {
        if (Value)
        {
            m_Text.text = LiveController.Instance.ClientConfig.GameNotices[1].Content;
        }
    }

    public void OnTog2Change(bool Value)
    {
        if (Value)
        {
            m_Text.text = LiveController.Instance.ClientConfig.GameNotices[2].Content;
        }
    }

    public void OnTog3Change(bool Value)
    {
        if (Value)
        {
            m_Text.text = LiveController.Instance.ClientConfig.GameNotices[3].Content;
        }
    }

    public void OnTog4Change(bool Value)
    {
        if (Value)
        {
            m_Text.text = LiveController.Instance.ClientConfig.GameNotices[4].Content;
        }
    }
}
