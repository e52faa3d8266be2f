/*
 * A clickable emoji icon that holds a sprite and a name; a pointer click passes the item to
 * OnClickEvent.
 */
using AppCore;
using AppCore.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EmojiItem : MonoBehaviour,
    IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public const string RES_PATH = "Views/Items/EmojiIcon";

    [SerializeField]
    private Image image;

    public event System.Action<EmojiItem> OnClickEvent;

    public string EmojiName { get; private set; }

    public void SetSprite(string name, Sprite sprite)
    {
        // Unity appends "(Clone)" to instantiated names, so stripping it keeps EmojiName equal to
        // the sprite name used for placeholder lookup.
        this.EmojiName = name.Replace("(Clone)", "");
        this.image.sprite = sprite;
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        this.OnClickEvent?.Invoke(this);
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
    }
}
