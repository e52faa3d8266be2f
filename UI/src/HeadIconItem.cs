/*
 * Shows one selectable head icon in a list. Init stores the icon key, sets the sprite and starts
 * observing the player's head icon, so the choice mark stays on only while the player's current
 * icon equals this key. A click raises OnChoosen with the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadIconItem : MonoBehaviour
{
    public const string RES_PATH = "Views/Items/HeadIconItem";
    [SerializeField]
    private Image headIconw;
    [SerializeField]
    private Image choosenMark;
    [SerializeField]
    private StringObserver _headIconObserver;
    private string iconName;

    internal event System.Action<string> OnChoosen;

    internal void Init(string name, Sprite sprite)
    {
        iconName = name;
        var player = Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer;
        _headIconObserver.Events.AddListener(OnHeadIconChanged);
        _headIconObserver.StartObserve(player);
        // The initial mark state compares the player's current head icon with this key by exact
        // string equality.
        IsChoosen = iconName == player.HeadIcon;
        headIconw.sprite = sprite;
    }

    private void OnHeadIconChanged(string name)
    {
        IsChoosen = iconName == name;
    }

    private bool IsChoosen
    {
        set
        {
            choosenMark.enabled = value;
        }
    }

    public void OnClick()
    {
        OnChoosen?.Invoke(iconName);
    }
}
