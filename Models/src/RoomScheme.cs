/*
 * Defines room schemes read from configuration and a singleton that indexes them by name.
 * RoomSchemeManager.Start must run before GetSchemeByName, which Room.Scheme calls on every
 * access; Stop empties the table.
 */
using Common;
using System.Collections.Generic;

namespace Models
{
    // 房间方案
    public class RoomScheme
    {
        // 方案名字
        public string Name { get; set; }

        // 描述
        public string Description { get; set; }

        // 队伍数
        public int TeamCount { get; set; }

        // 每个队伍中的人数
        public int MemberCountPerTeam { get; set; }

        // 总秒数
        public int TotalSeconds { get; set; }

        // 是否可以进行匹配
        public bool CanMatch { get; set; }

        // 是否可以进行对战
        public bool CanFight { get; set; }
    }

    // 房间方案管理器
    public class RoomSchemeManager : Singleton<RoomSchemeManager>
    {
        public void Start()
        {
            // Lookups use the dictionary keys from RoomSchemes.json, not each scheme's Name
            // property.
            _roomSchemes = Singleton<ConfigManager>.Instance.Get<Dictionary<string, RoomScheme>>("RoomSchemes.json");
        }

        public void Stop()
        {
            _roomSchemes.Clear();
        }

        public RoomScheme GetSchemeByName(string name)
        {
            RoomScheme ret;
            // An unknown name yields null; a null name makes TryGetValue throw
            // ArgumentNullException.
            if (_roomSchemes.TryGetValue(name, out ret))
                return ret;
            return null;
        }

        private Dictionary<string, RoomScheme> _roomSchemes;
    }
}
