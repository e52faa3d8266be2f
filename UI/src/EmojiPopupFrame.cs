/*
 * Popup grid of emoji icons built from the serialized sprite array through the object pool. A
 * click on any icon hides the popup and passes the item on to OnClickEvent.
 */
using AppCore;
using AppCore.Common;
using UnityEngine;
using UnityEngine.UI;

public class EmojiPopupFrame : MonoBehaviour
{
    [SerializeField]
    private Sprite[] emojiSprites;

    [SerializeField]
    private ScrollRect scrollRect;

    public event System.Action<EmojiItem> OnClickEvent;

    public void SetItems()
    {
        // Clearing first lets SetItems run again without duplicating icons or click handlers.
        this.Clear();

        for (int i = 0; i < this.emojiSprites.Length; i++)
        {
            var sprite = this.emojiSprites[i];
            var itemObj = AppCore.Common.GameObjectPool.Allocate(EmojiItem.RES_PATH);
            itemObj.transform.SetParent(this.scrollRect.content);
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.SetActive(true);
            var item = itemObj.GetComponent<EmojiItem>();
            item.OnClickEvent += this.OnItemClick;
            item.SetSprite(sprite.name, sprite);
        }
    }

    public void Clear()
    {
        while (this.scrollRect.content.childCount > 0)
        {
            var itemTran = this.scrollRect.content.GetChild(0);
            var item = itemTran.GetComponent<EmojiItem>();
            item.OnClickEvent -= this.OnItemClick;
            itemTran.SetParent(null);
            AppCore.Common.GameObjectPool.Free(itemTran.gameObject);
        }        
    }

    private void OnItemClick(EmojiItem item)
    {
        // The popup is hidden before the item is passed on, so choosing an emoji always closes it.
        this.gameObject.SetActive(false);
        this.OnClickEvent?.Invoke(item);
    }
}
