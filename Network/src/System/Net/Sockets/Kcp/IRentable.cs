using System.Buffers;

namespace System.Net.Sockets.Kcp;

/// <summary>
///     用于租赁缓冲区的委托接口
/// </summary>
public interface IRentable
{
    /// <summary>
    ///     租赁缓冲区
    /// </summary>
    /// <param name="length">缓冲区长度</param>
    /// <returns>
    ///     缓冲区所有者
    /// </returns>
    IMemoryOwner<byte> RentBuffer(int length);
}
