namespace System.Net.Sockets.Kcp;

/// <summary>
///     KCP 的控制参数
/// </summary>
public interface IKcpSetting
{
    /// <summary>
    ///     设置 KCP 更新的调用间隔
    /// </summary>
    /// <param name="interval_">调用间隔(毫秒)</param>
    int Interval(int interval_);

    /// <summary>
    ///     设置 KCP 的流控和工作模式
    /// </summary>
    /// <param name="nodelay_">是否启用 nodelay 模式</param>
    /// <param name="interval_">调用间隔(毫秒)</param>
    /// <param name="resend_">快速重传的参数</param>
    /// <param name="nc_">是否关闭流控</param>
    int NoDelay(int nodelay_, int interval_, int resend_, int nc_);

    /// <summary>
    ///     设置最大传输单元
    /// </summary>
    /// <param name="mtu_">MTU 值</param>
    int SetMtu(int mtu_);

    /// <summary>
    ///     设置发送窗口和接收窗口的大小
    /// </summary>
    /// <param name="sndwnd">发送窗口大小</param>
    /// <param name="rcvwnd">接收窗口大小</param>
    int WndSize(int sndwnd, int rcvwnd);
}
