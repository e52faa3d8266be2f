/*
 * Writes ComplainReason values as their Int32 number in MessagePack and reads them back with a
 * plain cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class ComplainReasonFormatter : IMessagePackFormatter<global::Models.ComplainReason>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ComplainReason value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.ComplainReason Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named ComplainReason member.
            return (global::Models.ComplainReason)reader.ReadInt32();
        }
    }
}
