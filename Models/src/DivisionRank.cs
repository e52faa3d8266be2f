/*
 * Holds one leaderboard entry: placement, the player's display fields, division experience and win
 * rate, serialized by MessagePack at keys 0 to 7, with every field but Place also marked as a SQL
 * parameter. DivisionName is computed from DivisionExp through DivisionManager, so that manager
 * must be started before it is read.
 */
using MessagePack;

namespace Models
{
    /// <summary>
    /// 段位排行榜
    /// </summary>
	[MessagePackObject]
    public class DivisionRank
    {
        /// <summary>
        /// 排名
        /// </summary>
        [Key(0)]
        public int Place { get; set; }

        /// <summary>
        /// 玩家Id
        /// </summary>
        [SqlParameter, Key(1)]
        public int UserId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [SqlParameter, Key(2)]
        public string NickName { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        [SqlParameter, Key(3)]
        public string HeadIcon { get; set; }

        /// <summary>
        /// 头像框
        /// </summary>
        [SqlParameter, Key(4)]
        public string HeadFrame { get; set; }
        
        /// <summary>
        /// 性别
        /// </summary>
        [SqlParameter, Key(5)]
        public Sex Sex { get; set; }

        /// <summary>
        /// 段位积分
        /// </summary>
        [SqlParameter, Key(6)]
        public int DivisionExp { get; set; }

        /// <summary>
        /// 段位名
        /// </summary>
        [IgnoreMember]
        public string DivisionName => DivisionManager.Instance.GetItem(DivisionExp).Name;
        
        /// <summary>
        /// 胜率
        /// </summary>
        [SqlParameter, Key(7)]
        public float WinRate { get; set; }

        /// <summary>
        /// Copies every serialized field, including Place; a null argument throws in all three
        /// overloads.
        /// </summary>
        public void CopyFrom(DivisionRank other)
        {
            Place = other.Place;
            UserId = other.UserId;
            NickName = other.NickName;
            HeadIcon = other.HeadIcon;
            HeadFrame = other.HeadFrame;
            Sex = other.Sex;
            DivisionExp = other.DivisionExp;
            WinRate = other.WinRate;
        }

        /// <summary>
        /// Leaves Place, DivisionExp and WinRate untouched, so they keep their earlier values.
        /// </summary>
        public void CopyFrom(Player player)
        {
            UserId = player.UserId;
            NickName = player.NickName;
            HeadIcon = player.HeadIcon;
            HeadFrame = player.HeadFrame;
            Sex = player.Sex;
        }

        /// <summary>
        /// Refreshes only the four display fields; UserId, Place, DivisionExp and WinRate are kept.
        /// </summary>
        public void CopyFrom(PlayerInfo playerInfo)
        {
            NickName = playerInfo.NickName;
            HeadIcon = playerInfo.HeadIcon;
            HeadFrame = playerInfo.HeadFrame;
            Sex = playerInfo.Sex;
        }
    }
}
