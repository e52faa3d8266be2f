namespace Models
{
    // 积分项目
    public class ScoreItem
    {
        // 积分门槛
        public int ThresholdScore { get; set; }

        // 积分等级
        public int ScoreLevel { get; set; }

        // 晋级所需的积分
        public int UpScore { get; set; }

        // 名字
        public string Name { get; set; }
    }
}
