/*
 * Writes ReplayRecordType values as their Int32 number in MessagePack and reads them back with a
 * plain cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class ReplayRecordTypeFormatter : IMessagePackFormatter<global::Models.ReplayRecordType>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ReplayRecordType value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.ReplayRecordType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named ReplayRecordType member.
            return (global::Models.ReplayRecordType)reader.ReadInt32();
        }
    }
}
