/// <summary>
/// 测试消息接口
/// </summary>
public interface INetworkMsg
{
}
