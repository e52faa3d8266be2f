namespace AppCore
{
    /// <summary>
    /// 跳转类型
    /// </summary>
    public enum ShareType
    {
        /// <summary>
        /// Opens the app with no follow-up action.
        /// </summary>
        Normal,     // 默认跳转
        /// <summary>
        /// Opens the app and joins the room carried by the share link.
        /// </summary>
        JoinRoom,   // 加入房间
    }
}
