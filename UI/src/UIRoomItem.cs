/*
 * Displays one room entry with its id, member count and map, and passes join clicks on with the
 * room id.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Models;
using Common;

public class UIRoomItem : MonoBehaviour
{
    [SerializeField]
    private Text _id;

    [SerializeField]
    private Text _member;

    [SerializeField]
    private Text _mapName;

    public int RoomId { get; private set; }
    public string MapName { get; private set; }
    public System.Action<int> OnClickJoinRoomEvent;

    public void SetData(int id, int member, int totalMember, string mapName)
    { 
        RoomId = id;
        _id.text = id.ToString();
        // A member count of 3 with a total of 4 shows "3/4".
        _member.text = $"{member}/{totalMember}";
        MapName = mapName;

        Map map = Singleton<MapManager>.Instance.GetMapByName(mapName);
        // Shows the map's title when MapManager finds the name; otherwise the raw name is shown.
        if (map != null)
            _mapName.text = map.Title;
        else
            _mapName.text = mapName;
    }

    public void OnClickJoinRoom()
    {
        // The event is invoked without a null check, so a listener must be assigned before the
        // button can be clicked.
        OnClickJoinRoomEvent(RoomId);
    }
}
