namespace Models
{
    /// <summary>
    /// Values are implicit from 0 in declaration order, so new reasons go at the end.
    /// </summary>
    public enum ComplainReason
    {
        Cheat,//0作弊
        UseBug,//1利用漏洞
        AbusePlayers,//2辱骂玩家
        AdMessageHarass,//3发广告信息骚扰/扰乱聊天
        Advice,//4建议
        ReportBug,//5报告BUG
        NetworkReconnect,//6网络重连
        FightMatch,//7战斗匹配
        Map,//8地图
        Settle,//9结算
        Other,//10其他
    }
}
