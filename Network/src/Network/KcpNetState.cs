/*
 * Three link states, in order: Disconnected, Connecting, Connceted.
 */
namespace Network
{
    public enum KcpNetState
    {
        Disconnected,
        Connecting,
        Connceted
    }
}
