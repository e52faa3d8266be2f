/*
 * Line-connecting exchange. The request gives start and end LinePoints, and the reply gives only
 * an ErrorCode. A separate notice reports the operator, their union and the path that was
 * connected.
 */
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.ConnectLineCellReqMsg)]
    [MessagePackObject]
    public struct ConnectLineCellReqMsg
    {
        [Key(0)]
        public LinePoint StartPoint;

        [Key(1)]
        public LinePoint EndPoint;
    }

    [NetMessage((ushort)NetMessageType.ConnectLineCellRspMsg)]
    [MessagePackObject]
    public struct ConnectLineCellRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }

    [NetMessage((ushort)NetMessageType.NotifyConnectLineCellMsg)]
    [MessagePackObject]
    public struct NotifyConnectLineCellMsg
    {
        [Key(0)]
        public int OperatorId;

        [Key(1)]
        public int Union;

        /// <summary>
        /// This is a full list of points, not just the two endpoints the request sent.
        /// </summary>
        [Key(2)]
        public List<LinePoint> Path;
    }
}
