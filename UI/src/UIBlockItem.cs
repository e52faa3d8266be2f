/*
 * Shows one blocked player's name and head icon, and opens the player info view for that player on
 * click.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIBlockItem : MonoBehaviour
{
    public const string RES_PATH = "Views/Items/UIBlockItem";
    [SerializeField]
    private HeadIcon _headIcon;
    [SerializeField]
    private Text _nickname;
    public int _UserId;
    public void SetData(Block Data)
    {
        // BlockId is kept as the user id later passed to the info view.
        _UserId = Data.BlockId;
        _nickname.text = Data.Info.NickName;
        _headIcon.Refresh(Data.Info.HeadIcon);
    }
    public void OnClick()
    {
        (UIViewManager.ShowView("UIPlayerInfoView") as UIPlayerInfoView).Refresh(_UserId);
    }
}
