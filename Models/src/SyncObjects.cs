/*
 * Defines data models that MessagePack serializes by integer key, some of them also marked as SQL
 * parameters, for player display, skill definitions and skill state sent to clients. PlayerInfo
 * holds a player's profile and match statistics. Setting its LoginTime recomputes DaysAgoLogin,
 * capped at seven days, and its win rates are computed on read rather than serialized. Its two
 * CopyFrom overloads fill an existing instance from another PlayerInfo or from a Player.
 * PropsSkillDefine is tied to a JSON file name through the Define attribute and derives its skill
 * type from EntityType. RangeTimeSpan tests a clock time against a range, and the last three
 * classes wrap sync collections of Material for serialization tests.
 */
using System;
using System.ComponentModel;
using BaseTypes;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// 玩家信息是用于在房间和个人排行榜中显示的需要同步的信息
    /// </summary>
    [MessagePackObject]
    public class PlayerInfo
    {
        /// <summary>
        /// 7天
        /// </summary>
        public const float MaxDaysAgoLogin = 7;

        /// <summary>
        /// 玩家UserId，不同步到前端
        /// </summary>
        [KeyAttribute(0)] [SqlParameter]
        public int UserId { get; set; }

        /// <summary>
        /// Backing field so the setter can compare against the previous value before recomputing
        /// DaysAgoLogin.
        /// </summary>
        DateTime _loginTime;
        /// <summary>
        /// LoginTime is not serialized by MessagePack, so clients receive only the derived
        /// DaysAgoLogin.
        /// </summary>
        [SqlParameter]
        [MessagePack.IgnoreMember]
        public DateTime LoginTime
        {
            get { return _loginTime; }
            set
            {
                // Recomputes only when the value changes, so assigning the same time again leaves
                // DaysAgoLogin at its earlier value even if time has passed since.
                if (_loginTime != value)
                {
                    _loginTime = value;
                    // Measured against the local clock DateTime.Now; a login 2.5 days ago gives
                    // 2.5, and a login time later than now gives a negative value, which the cap
                    // below does not touch.
                    DaysAgoLogin = (float)(DateTime.Now - _loginTime).TotalDays;

                    // Caps old logins: a login 10 days ago stores 7, not 10.
                    if (DaysAgoLogin > MaxDaysAgoLogin)
                        DaysAgoLogin = MaxDaysAgoLogin;
                }
            }
        }

        /// <summary>
        /// 昵称
        /// </summary>
        [KeyAttribute(1)]
        [SqlParameter]
        public string NickName { get; set; }

        /// <summary>
        /// 头像Id
        /// </summary>
        [Key(2)]
        [SqlParameter]
        public string HeadIcon { get; set; }

        /// <summary>
        /// Avatar frame
        /// </summary>
        [Key(3)]
        [SqlParameter]
        public string HeadFrame { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        [KeyAttribute(4)]
        [SqlParameter]
        public Sex Sex { get; set; }

        /// <summary>
        /// 年龄
        /// </summary>
        [KeyAttribute(5)]
        [SqlParameter]
        public int Age { get; set; }

        /// <summary>
        /// 签名
        /// </summary>
        [KeyAttribute(6)]
        [SqlParameter]
        public string Signature { get; set; }

        /// <summary>
        /// 城市
        /// </summary>
        [KeyAttribute(7)]
        public string City { set; get; }

        /// <summary>
        /// 当前使用的英雄
        /// </summary>
        [KeyAttribute(8)]
        [SqlParameter]
        public string CurrentHero { get; set; }

        /// <summary>
        /// 分数
        /// </summary>
        [KeyAttribute(9)]
        [SqlParameter]
        public int Score { get; set; }

        /// <summary>
        /// 段位经验
        /// </summary>
        [KeyAttribute(10)]
        [SqlParameter]
        public int DivisionExp { get; set; }

        /// <summary>
        /// 用户的最高积分
        /// </summary>
        [KeyAttribute(11)]
        [SqlParameter]
        public int MaxScore { get; set; }

        /// <summary>
        /// 用户的最高段位点数
        /// </summary>
        [KeyAttribute(12)]
        [SqlParameter]
        public int MaxDivisionExp { get; set; }

        /// <summary>
        /// 娱乐消消乐赛次数
        /// </summary>
        [KeyAttribute(13)]
        [SqlParameter]
        public int FunTimes { get; set; }

        /// <summary>
        /// 娱乐消消乐赛获胜次数
        /// </summary>
        [KeyAttribute(14)]
        [SqlParameter]
        public int FunWinTimes { get; set; }

        /// <summary>
        /// 娱乐消消乐赛获胜率
        /// </summary>
        [IgnoreMember]
        public float FunWinRate
        {
            get
            {
                // Zero or negative counts return 0 instead of dividing by zero.
                if (FunTimes <= 0) return 0;

                // Whole-number percentage: 3 wins in 7 games is 42.857, which rounds to 43.
                // Math.Round rounds an exact midpoint to the even number, so 1 win in 8 games
                // gives 12.5, which becomes 12.
                return (float)Math.Round(((float)FunWinTimes / FunTimes) * 100, 0);
            }
        }

        /// <summary>
        /// 段位赛次数
        /// </summary>
        [KeyAttribute(15)]
        [SqlParameter]
        public int CompetitionTimes { get; set; }

        /// <summary>
        /// 段位赛获胜次数
        /// </summary>
        [KeyAttribute(16)]
        [SqlParameter]
        public int CompetitionWinTimes { get; set; }

        /// <summary>
        /// 段位赛获胜率
        /// </summary>
        [IgnoreMember]
        public float CompetitionWinRate
        {
            get
            {
                if (CompetitionTimes <= 0) return 0;

                // Same rule as FunWinRate: 5 wins in 8 games is 62.5, which rounds to 62; no games
                // gives 0.
                return (float)Math.Round(((float)CompetitionWinTimes / CompetitionTimes) * 100, 0);
            }
        }

        /// <summary>
        /// 是否在线
        /// </summary>
        [KeyAttribute(17)]
        public bool IsOnline { get; set; }

        /// <summary>
        /// 在房间里面
        /// </summary>
        [KeyAttribute(18)]
        public bool InRoom { get; set; }

        /// <summary>
        /// 是否正在战斗中
        /// </summary>
        [KeyAttribute(19)]
        public bool IsFighting { get; set; }

        /// <summary>
        /// 相对于七天之前的登录日子
        /// </summary>
        [KeyAttribute(20)]
        public float DaysAgoLogin { get; set; }

        /// <summary>
        /// 玩家使用的客户端的操作系统
        /// </summary>
        [KeyAttribute(21)]
        public ClientOperatingSystem OperatingSystem { get; set; }

        /// <summary>
        /// 引用计数，只有引用数为0的时候才会被删除
        /// </summary>
        [MessagePack.IgnoreMember]
        public int RefCount { get; set; }

        /// <summary>
        /// Only these four strings start empty; Signature and CurrentHero stay null until assigned.
        /// </summary>
        public PlayerInfo()
        {
            NickName = string.Empty;
            HeadIcon = string.Empty;
            HeadFrame = string.Empty;
            City = string.Empty;
        }

        /// <summary>
        /// 将属性拷贝到另一个玩家信息
        /// </summary>
        /// <param name="playerInfo"></param>
        public void CopyFrom(PlayerInfo playerInfo)
        {
            UserId = playerInfo.UserId;
            LoginTime = playerInfo.LoginTime;
            NickName = playerInfo.NickName;
            HeadIcon = playerInfo.HeadIcon;
            HeadFrame = playerInfo.HeadFrame;
            Sex = playerInfo.Sex;
            Age = playerInfo.Age;
            Signature = playerInfo.Signature;
            City = playerInfo.City;
            CurrentHero = playerInfo.CurrentHero;
            Score = playerInfo.Score;
            DivisionExp = playerInfo.DivisionExp;
            MaxScore = playerInfo.MaxScore;
            MaxDivisionExp = playerInfo.MaxDivisionExp;
            FunTimes = playerInfo.FunTimes;
            FunWinTimes = playerInfo.FunWinTimes;
            CompetitionTimes = playerInfo.CompetitionTimes;
            CompetitionWinTimes = playerInfo.CompetitionWinTimes;
            IsOnline = playerInfo.IsOnline;
            InRoom = playerInfo.InRoom;
            IsFighting = playerInfo.IsFighting;
            // RefCount is not copied, so the target keeps its own reference count.
            DaysAgoLogin = playerInfo.DaysAgoLogin;
            OperatingSystem = playerInfo.OperatingSystem;
        }

        /// <summary>
        /// Copies only profile and statistics fields; IsOnline, InRoom, IsFighting, OperatingSystem
        /// and RefCount keep the target's current values. DaysAgoLogin is set only through the
        /// LoginTime setter, and only when the login time differs.
        /// </summary>
        public void CopyFrom(Player player)
        {
            UserId = player.UserId;
            LoginTime = player.LoginTime;
            NickName = player.NickName;
            HeadIcon = player.HeadIcon;
            HeadFrame = player.HeadFrame;
            Sex = player.Sex;
            Age = player.Age;
            Signature = player.Signature;
            City = player.City;
            CurrentHero = player.CurrentHero;
            Score = player.Score;
            DivisionExp = player.DivisionExp;
            MaxScore = player.MaxScore;
            MaxDivisionExp = player.MaxDivisionExp;
            FunTimes = player.FunTimes;
            FunWinTimes = player.FunWinTimes;
            CompetitionTimes = player.CompetitionTimes;
            CompetitionWinTimes = player.CompetitionWinTimes;
        }
    }

    [Define("PropsSkillDefines.json")]
    public class PropsSkillDefine : Define
    {
        /// <summary>
        /// 音效
        /// </summary>
        public string Audio { set; get; }

        /// <summary>
        /// 道具技能燃放特效
        /// </summary>
        public string FireEffect { set; get; }

        /// <summary>
        /// 道具技能击中特效
        /// </summary>
        public string HitEffect { set; get; }

        /// <summary>
        /// 道具技能燃放声音
        /// </summary>
        public string FireSound { set; get; }

        /// <summary>
        /// 道具技能击中声音
        /// </summary>
        public string HitSound { set; get; }

        /// <summary>
        /// 图标
        /// </summary>
        public string Icon { set; get; }

        /// <summary>
        /// 技能作用对象
        /// </summary>
        public PropsSkillCategory Target { set; get; }

        /// <summary>
        /// 技能的CD时间
        /// </summary>
        public int CDTime { set; get; }

        /// <summary>
        /// 允许燃放的最大次数
        /// </summary>
        public int MaxFireCount { set; get; }

        /// <summary>
        /// 技能类型
        /// </summary>
        public PropsSkillType SkillType
        {
            // Parsed again on every read, case-sensitively. Enum.Parse throws if EntityType is
            // null or not a name or number of PropsSkillType.
            get { return (PropsSkillType)Enum.Parse(typeof(PropsSkillType), EntityType); }
        }
    }

    /// <summary>
    /// 此对象不能进行拷贝构造，否则会造成刷新不到客户端的后果，因此需要使用标准的复制方法把属性复制到新对象。
    /// </summary>
    [MessagePackObject]
    public class PropsSkillStatus : IClientSyncObject,INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only SyncId, UserId, FiredCount and RemainMilliseconds carry the client sync attribute;
        /// DefineName and SkillEntityId are serialized by key without it, and NextCanFireTime is
        /// not serialized at all.
        /// </summary>
        [KeyAttribute(0)][ClientSyncMemberAttribute(SyncMemberType.Simple)]
        public long SyncId { set; get; }

        /// <summary>
        /// 技能所属用户Id
        /// </summary>
        [KeyAttribute(1)][ClientSyncMemberAttribute(SyncMemberType.Simple)]
        public int UserId { set; get; }

        /// <summary>
        /// 描述技能的名字
        /// </summary>
        [Key(2)]
        public string DefineName { set; get;}

        /// <summary>
        /// 技能实体Id 不同步到客户端
        /// </summary>
        [Key(3)]
        public ushort SkillEntityId { set; get; }

        /// <summary>
        /// 客户端已燃放数量
        /// </summary>
        [KeyAttribute(4)][ClientSyncMemberAttribute(SyncMemberType.Simple)]
        public int FiredCount { get; set; }

        /// <summary>
        /// Only the server side has it.
        /// </summary>
        [MessagePack.IgnoreMember]
        public DateTime NextCanFireTime { get; set; }

        /// <summary>
        /// 剩余时间
        /// </summary>
        [KeyAttribute(5)][ClientSyncMemberAttribute(SyncMemberType.Simple)]
        public int RemainMilliseconds { get; set; }
    }

    /// <summary>
    /// 时间区间
    /// </summary>
    public class RangeTimeSpan : Range<TimeSpan>
    {
        /// <summary>
        /// 是否在指定的时间范围内
        /// </summary>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public bool In(int hour,int minute,int second)
        {
            // TimeSpan normalizes out-of-range parts, so hour 25 becomes one day and one hour and
            // then falls outside a same-day range.
            TimeSpan time = new TimeSpan(hour, minute, second);

            // Both ends are inclusive: with 08:00 to 12:00, In(12,0,0) is true and In(12,0,1) is
            // false. A range whose minimum is later than its maximum, such as 22:00 to 02:00,
            // matches no time.
            return time >= MinValue && time <= MaxValue;
        }
    }

    /// <summary>
    /// IntKeySyncDictionary的单元测试
    /// </summary>
    [MessagePackObject]
    public class IntKeySyncDictionaryTestMsg
    {
        /// <summary>
        /// Single member at key 0, so the message serializes as just the integer-keyed dictionary.
        /// </summary>
        [KeyAttribute(0)]
        public IntKeySyncDictionary<Material> Materials { set; get; }
    }

    /// <summary>
    /// /StrKeySyncDictionary的单元测试
    /// </summary>
    [MessagePackObject]
    public class StrKeySyncDictionaryTestMsg
    {
        /// <summary>
        /// Single member at key 0, like the integer-keyed test message but with string keys.
        /// </summary>
        [KeyAttribute(0)]
        public StrKeySyncDictionary<Material> Materials { set; get; }
    }

    [MessagePackObject]
    public class SyncListTestMsg
    {
        /// <summary>
        /// Single member at key 0 holding the synced list under test.
        /// </summary>
        [KeyAttribute(0)]
        public SyncList<Material> Materials { set; get; }
    }
}
