/*
 * Notice of a completed recharge. Quantity is a double, so fractional amounts pass through.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyRechargeCompletedMsg)]
    [MessagePackObject]
    public struct NotifyRechargeCompletedMsg
    {
        [Key(0)]
        public double Quantity;
    }
}
