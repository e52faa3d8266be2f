/*
 * Plain data holders with only auto-properties and no logic: ClientConfig groups the online client
 * settings, and GameNotice pairs a title with its content.
 */
namespace Live.Models
{
    // 游戏公告
    public class GameNotice
    {
        public string Title { get; set; }
        public string Content { get; set; }
    }

    // 线上客户端配置
    public class ClientConfig
    {
        public bool IsRunning { get; set; }
        public string MaintainNotice { get; set; }
        public string Version { get; set; }
        public string PackageUrl { get; set; }
        public string ResourceUrl { get; set; }
        /// <summary>
        /// Array properties stay null until they are assigned, because nothing here initializes
        /// them.
        /// </summary>
        public string[] AgentUrls { get; set; }
        public bool EnabledAntiAddiction { get; set; }
        public bool EnabledAuthenticateRealName { get; set; }
        public int GameNoticeId { get; set; }
        public bool IsAlwaysShowGameNotice { get; set; }
        public GameNotice[] GameNotices { get; set; }
        public string JoinQQGroupUrl { get; set; }
    }
}
