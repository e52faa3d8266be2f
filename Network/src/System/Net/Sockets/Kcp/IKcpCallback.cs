using System.Buffers;

namespace System.Net.Sockets.Kcp;

/// <summary>
///     KCP 的输出回调
/// </summary>
public interface IKcpCallback
{
    /// <summary>
    ///     输出函数，KCP 将调用此函数输出数据
    /// </summary>
    /// <param name="buffer">数据所在的缓冲区内存拥有者</param>
    /// <param name="avalidLength">有效数据的长度</param>
    void Output(IMemoryOwner<byte> buffer, int avalidLength);
}
