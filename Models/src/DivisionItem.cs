namespace Models
{
    /// <summary>
    /// 段位配置
    /// </summary>
    public class DivisionItem
    {
        /// <summary>
        /// 达到所需总经验
        /// </summary>
        public int ThresholdExp { get; set; }

        /// <summary>
        /// 段位
        /// </summary>
        public int Division { get; set; }

        /// <summary>
        /// 等级
        /// </summary>
        public int DivisionLevel { get; set; }

        /// <summary>
        /// 星星数
        /// </summary>
        public int DivisionStar { get; set; }

        /// <summary>
        /// 升星经验
        /// </summary>
        public int UpExp { get; set; }

        /// <summary>
        /// 段位名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 段位图标
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// 掉段特效
        /// </summary>
        public string DownEffect { get; set; }

        /// <summary>
        /// 升段特效
        /// </summary>
        public string UpEffect { get; set; }
    }
}
