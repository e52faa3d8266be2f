using System;

namespace Network
{
    /// <summary>
    /// Wire id of a message struct.
    /// </summary>
    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class)]
    public class NetMessageAttribute : Attribute
    {
        public ushort Id { get; }

        public NetMessageAttribute(ushort id)
        {
            this.Id = id;
        }
    }
}
