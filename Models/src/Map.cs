using Common;

namespace Models
{
    /// <summary>
    /// Map settings as plain properties, with no change notification or sync attributes, unlike the
    /// data tables.
    /// </summary>
    [Map]
    public class Map
    {
        public string Name
        {
            get; set;
        }

        public MapUsage Usage
        {
            get; set;
        }

        public string Title
        {
            get; set;
        }

        public string Description
        {
            get; set;
        }

        public string Bgm
        {
            get; set;
        }

        public string Controller
        {
            get; set;
        }
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enabled
        {
            // Off unless set, so a map is not enabled by default.
            get; set;
        } = false;

        /// <summary>
        /// 是否允许加入地图里已经开始的战斗
        /// </summary>
        public bool Reused
        {
            // Also off unless set.
            get; set;
        } = false;

        /// <summary>
        /// 地图最大人数
        /// </summary>
        public int MaxPlayerCount
        {
            get; set;
        }

        /// <summary>
        /// 地图游戏模式
        /// </summary>
        public GameMode GameMode
        {
            get; set;
        }

        /// <summary>
        /// 房间规则的名字
        /// </summary>
        public string RoomScheme { get; set; }

        /// <summary>
        /// 准备时间
        /// </summary>
        public int ReadySeconds { get; set; }

        /// <summary>
        /// 本局游戏时间限制
        /// </summary>
        public int SecondsLimit
        {
            get; set;
        }

        /// <summary>
        /// 团队模式
        /// </summary>
        public bool IsTeamMode
        {
            get; set;
        }

        /// <summary>
        /// 胜利奖励经验
        /// </summary>
        public int WinnerExp
        {
            get; set;
        }

        /// <summary>
        /// 失败奖励经验
        /// </summary>
        public int LoserExp
        {
            get; set;
        }

        /// <summary>
        /// 道具模式
        /// </summary>
        public bool IsPropsMode
        {
            // Off unless set.
            get; set;
        } = false;

        /// <summary>
        /// 技能配置表，list[pos] = SkillId
        /// </summary>
        public string[] PropsSkills
        {
            get; set;
        }

        /// <summary>
        /// 默认地图的文件名
        /// </summary>
        public string[] LineGridFile { get; set; }

        /// <summary>
        /// 连线模式，图片资源名称
        /// </summary>
        public string[] LineCards { get; set; }

        /// <summary>
        /// 在地图里，允许相同卡片图片出现的最大对数
        /// 如果对数过大，找不到可联通的路径，那么会导致游戏挂起
        /// </summary>
        public int DuplicatedCardMaxPair { get; set; }

        /// <summary>
        /// 机器人的思考间隔时间，单位秒
        /// </summary>
        public int RobotThinkInterval { get; set; }
        public int RobotThinkTimes { get; set; }

        /// <summary>
        /// 路面倒数计时器
        /// </summary>
        public int ComboCountDownSecond { get; set; }
    }
}
