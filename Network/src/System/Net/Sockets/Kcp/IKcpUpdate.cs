using System.Threading;
using System.Threading.Tasks;

namespace System.Net.Sockets.Kcp;

/// <summary>
///     Interface for sending update requests
/// </summary>
public interface IKcpUpdate
{
    /// <summary>
    ///     Asynchronously update state.
    /// </summary>
    /// <param name="time">Current time</param>
    /// <param name="token">Cancellation token</param>
    Task Update(DateTime time, CancellationToken token);
}
