/*
 * Chat input box that sends typed text through OnInputText and accepts inserts from an emoji popup
 * and a phrase selector. Init subscribes to both and builds their items, and UnInit unsubscribes
 * and returns the phrase items to the pool.
 */
using Common;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class ChatTextInput : MonoBehaviour
{
    [SerializeField]
    private InputField _input;

    [SerializeField]
    private EmojiPopupFrame emojiPopupFrame;

    [SerializeField]
    private ChatPhrasesSelector chatPhrasesSelector;

    /// <summary>
    /// The handler returns whether the text was accepted; the box is cleared only then.
    /// </summary>
    public event Func<string, bool> OnInputText;

    public void Init()
    {
        this.emojiPopupFrame.OnClickEvent += EmojiPopupFrame_OnClickEvent;
        this.emojiPopupFrame.gameObject.SetActive(false);
        this.emojiPopupFrame.SetItems();
        this.chatPhrasesSelector.OnChatPhrasesChosen += ChatPhrasesSelector_OnChatPhrasesChosen;
        this.chatPhrasesSelector.Init();
    }

    public void UnInit()
    {
        this.emojiPopupFrame.OnClickEvent -= EmojiPopupFrame_OnClickEvent;
        this.chatPhrasesSelector.OnChatPhrasesChosen -= ChatPhrasesSelector_OnChatPhrasesChosen;
        this.chatPhrasesSelector.UnInit();
    }

    public void OnClickEmojiButton()
    {
        this.emojiPopupFrame.gameObject.SetActive(!this.emojiPopupFrame.gameObject.activeSelf);
    }

    public void OnClickSendButton()
    {
        string content = this._input.text;
        if (string.IsNullOrWhiteSpace(content))
        {
            return;
        }

        var ret = this.OnInputText?.Invoke(content);
        // With no subscriber the result is null, which counts as not sent and keeps the text; with
        // several subscribers the last one's result decides.
        if (ret ?? false)
        {
            this._input.text = string.Empty;
        }
    }

    public void OnClickEndEdit(string text)
    {
        // End-edit also fires when focus is lost, so the text is sent only while an Enter key is
        // held.
        if (Input.GetKey(KeyCode.Return)
                 || Input.GetKey(KeyCode.KeypadEnter))
        {
            OnClickSendButton();
        }
    }

    private void ChatPhrasesSelector_OnChatPhrasesChosen(string phrase)
    {
        // 常用语接在正在输入的文字后面。
        this._input.text += phrase;
    }

    private void EmojiPopupFrame_OnClickEvent(EmojiItem item)
    {
        var sb = new StringBuilder(this._input.text);

        var placeholder = EmojiParse.GetPlaceholder(item.EmojiName);
        // If the emoji name has no placeholder, the text stays as it is.
        if (placeholder != null)
        {
            // The placeholder goes at the end: for text "hi" and placeholder P the steps give
            // "hi[/", then "hi[/]", then "hi[/P]".
            int pos = this._input.text.Length;
            sb.Insert(pos, "[/");
            pos += 2;
            sb.Insert(pos, "]");
            sb.Insert(pos, placeholder);

            // The caret target is read from the selection before the text is replaced.
            var lastValidPos = Math.Min(this._input.selectionAnchorPosition, this._input.selectionFocusPosition) + 1;

            this._input.text = sb.ToString();
            this._input.ActivateInputField();
            this._input.caretPosition = lastValidPos;
        }
    }
}
