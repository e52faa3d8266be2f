/// <summary>
/// 平台编号，与 LiveConfig 的 PlatformId 对应
/// </summary>
public static class PlatformDefine
{
    public const int DEFAULT = 0;
    public const int QQGAMEHALL = 1;
    public const int THIRD_PARTY_PRESS = 2;
    public const int THIRD_PARTY_TEST = 3;
}
