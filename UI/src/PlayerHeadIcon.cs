using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's head icon from the PlayerHeadIcon atlas; when clickable, a click opens that player's
/// space.
/// </summary>
public class PlayerHeadIcon : MonoBehaviour
{
    [SerializeField]
    private Image _icon;

    private int _userId;
    private bool _clickable;

    public void SetPlayerHeadIcon(int userId, string headIcon, bool clickable)
    {
        _userId = userId;
        _clickable = clickable;
        var atlas = SpriteAtlasHelper.GetSpriteAtlas(SpriteAtlasHelper.PlayerHeadIcon);
        _icon.sprite = atlas != null ? atlas.GetSprite(headIcon) : null;
    }

    public void OnClick()
    {
        if (_clickable)
        {
            (UIViewManager.ShowView(UIPlayerSpaceView.VIEW_NAME) as UIPlayerSpaceView).RefreshInfo(_userId);
        }
    }
}
