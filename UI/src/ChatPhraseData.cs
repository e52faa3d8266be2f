/*
 * A pooled list item for one chat phrase: it shows the text, stores its index in the phrase list,
 * and passes itself to OnChosen when OnClick runs.
 */
using AppCore;
using AppCore.Common;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ChatPhraseData : MonoBehaviour
{
    public const string ResPath = "Views/Items/ChatPhraseItem";
    
    [SerializeField]
    private Text label;

    public int Index { get; private set; }

    public event System.Action<ChatPhraseData> OnChosen;

    public void SetData(int index, string text)
    {
        Index = index;
        this.label.text = text;
    }

    public void OnClick()
    {
        this.OnChosen?.Invoke(this);
    }
}
