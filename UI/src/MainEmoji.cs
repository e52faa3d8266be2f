/*
 * Fills the EmojiText on this object with a fixed markup sample when Start runs. OnChange and
 * OnEnd receive the input field's text, log m_edit's caret position and then set it to 100.
 */
using UnityEngine;

public class MainEmoji : MonoBehaviour {
	public UnityEngine.UI.InputField m_edit;

    // Use this for initialization
    void Start () {

        GetComponent<EmojiText.EmojiText>().text = "本组件支持图片：<t=1,90001>，" +
            "表情：<t=2,2>，" +
            "按钮：<t=3,1>" +
            ".本组件支持图片：<t=1,90001>，" +
            "表情：<t=2,2>，" +
            "按钮：<t=3,1>" +
            ".";
    }

    // Update is called once per frame
    void Update () {
    }

    public void OnChange(string S) {
        Debug.Log("m_edit.OnChange:" + m_edit.caretPosition);
        m_edit.caretPosition = 100;
 
    }

    public void OnEnd(string S)
    {
        Debug.Log("m_edit.OnEnd:" + m_edit.caretPosition);
        m_edit.caretPosition = 100;
    }
}
