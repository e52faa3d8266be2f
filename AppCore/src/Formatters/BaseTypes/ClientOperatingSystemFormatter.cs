/*
 * Writes ClientOperatingSystem values as their Int32 number in MessagePack and reads them back the
 * same way.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.BaseTypes
{
    public sealed class ClientOperatingSystemFormatter : IMessagePackFormatter<global::BaseTypes.ClientOperatingSystem>
    {
        public void Serialize(ref MessagePackWriter writer, global::BaseTypes.ClientOperatingSystem value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::BaseTypes.ClientOperatingSystem Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // The cast accepts any Int32, including numbers with no named member.
            return (global::BaseTypes.ClientOperatingSystem)reader.ReadInt32();
        }
    }
}
