/*
 * Holds one leaderboard row serialized with MessagePack, where properties tagged SqlParameter take
 * part in database operations. ScoreName is not stored but computed from Score through
 * ScoreManager, so that manager must be started first. The CopyFrom overloads fill the row from
 * another row, a Player or a PlayerInfo, each copying a different set of fields.
 */
using Common;
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public class ScoreRank
    {
        // 排名
        [Key(0)]
        public int Place { get; set; }

        // 玩家用户ID(表示结构中的新字段参与数据库操作，如果参与数据库操作，属性不能为IgnoreMember(IgnoreMember为非数据库字段), 并且属性名字必须与表字段名字相同)
        [SqlParameter]
        [Key(1)]
        public int UserId { get; set; }

        // 玩家昵称
        [SqlParameter]
        [Key(2)]
        public string NickName { get; set; }

        //玩家头像URL
        [SqlParameter]
        [Key(3)]
        public string HeadIcon { get; set; }

        //玩家头像边框
        [SqlParameter]
        [Key(4)]
        public string HeadFrame { get; set; }

        //性别
        [SqlParameter]
        [Key(5)]
        public Sex Sex { get; set; }

        // 积分
        [SqlParameter]
        [Key(6)]
        public int Score { get; set; }

        // 积分名称
        [IgnoreMember]
        public string ScoreName { get => Singleton<ScoreManager>.Instance.GetItem(Score).Name; }

        // 胜率
        [SqlParameter]
        [Key(7)]
        public float WinRate { get; set; }

        // 从其它的积分排名对象对象复制
        public void CopyFrom(ScoreRank other)
        {
            // Copies every stored field, Place included, so the target matches the source row.
            Place = other.Place;
            UserId = other.UserId;
            NickName = other.NickName;
            HeadIcon = other.HeadIcon;
            HeadFrame = other.HeadFrame;
            Sex = other.Sex;
            Score = other.Score;
            WinRate = other.WinRate;
        }

        public void CopyFrom(Player player)
        {
            // Only identity and appearance fields are taken; Place, Score and WinRate keep their
            // previous values.
            UserId = player.UserId;
            NickName = player.NickName;
            HeadIcon = player.HeadIcon;
            HeadFrame = player.HeadFrame;
            Sex = player.Sex;
        }

        public void CopyFrom(PlayerInfo playerInfo)
        {
            // UserId is left untouched as well, so only display fields change.
            NickName = playerInfo.NickName;
            HeadIcon = playerInfo.HeadIcon;
            HeadFrame = playerInfo.HeadFrame;
            Sex = playerInfo.Sex;
        }

    }
}
