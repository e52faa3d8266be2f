namespace Live.Models
{
    // 直播配置(内置资源 Live/LiveConfig)
    public class LiveConfig
    {
        // 平台ID
        public int PlatformId { get; set; }
        // 线上配置地址格式: {0}=平台ID, {1}=操作系统
        public string ServerUrl { get; set; }
    }
}
