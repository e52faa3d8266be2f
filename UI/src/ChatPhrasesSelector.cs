/*
 * Builds the phrase list from the "ChatPhrases.json" config with one pooled ChatPhraseData per
 * string, and maps an item click back to its phrase by index. UnInit detaches the handlers and
 * returns every item to the pool.
 */
using AppCore.Common;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class ChatPhrasesSelector : MonoBehaviour
{
    [SerializeField]
    private ScrollRect scrollList;

    public event System.Action<string> OnChatPhrasesChosen;

    private string[] options;

    public void Init()
    {
        this.options = ConfigManager.Instance.Get<string[]>("ChatPhrases.json");
        for (int i = 0; i < options.Length; i++)
        {
            var itemObj = AppCore.Common.GameObjectPool.Allocate(ChatPhraseData.ResPath);
            itemObj.transform.SetParent(this.scrollList.content);
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localPosition = Vector3.zero;
            var itemData = itemObj.GetComponent<ChatPhraseData>();
            itemData.OnChosen += this.OnItemClick;
            // The index is the item's key into options, so options must stay the array loaded
            // here.
            itemData.SetData(i, this.options[i]);
            itemObj.SetActive(true);
        }
    }

    public void UnInit()
    {
        while(this.scrollList.content.childCount > 0)
        {
            var itemObj = this.scrollList.content.GetChild(0);
            var itemData = itemObj.GetComponent<ChatPhraseData>();
            itemData.OnChosen -= this.OnItemClick;
            itemObj.SetParent(null);
            // Detaching first lowers childCount, so the loop terminates.
            AppCore.Common.GameObjectPool.Free(itemObj.gameObject);
        }        
    }

    private void OnItemClick(ChatPhraseData data)
    {
        this.OnChatPhrasesChosen?.Invoke(this.options[data.Index]);        
    }
}
